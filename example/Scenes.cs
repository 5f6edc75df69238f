// The scenes Unity's scene files would hold, built in code from the game's own components: objects,
// components and field values. Art and sounds are blank placeholders.
using System;
using UnityEngine;

/// <summary>
/// Each scene builder creates all of a scene's objects in one call; components are wired to each
/// other through their public fields.
/// </summary>
public static class Scenes
{
	/// <summary>Registers a builder for every scene name the scripts load.</summary>
	public static void Register()
	{
		// Registers one builder per level, in Levels order. The type is copied to a local so each
		// lambda builds its own level.
		foreach (LevelSettings level in Levels.GetLevels())
		{
			Levels.LevelType type = level._levelType;
			Engine.RegisterScene(level._unityscene, () => BuildLevel(type));
		}
		// The menu and level-select scenes share one builder.
		Engine.RegisterScene("mainMenuScene", BuildMenu);
		Engine.RegisterScene("levelSelectScene", BuildMenu);
		Engine.RegisterScene("highscoreScene", BuildHighscore);
	}

	/// <summary>
	/// The parent is set before the position, and position is a world position, so a child keeps
	/// the given world coordinates.
	/// </summary>
	public static GameObject Obj(string name, float x, float y, float z, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A shootable or clickable object: its collider is its transform's box.</summary>
	static GameObject Box(string name, float x, float y, float z, float size, Transform parent = null)
	{
		GameObject go = Obj(name, x, y, z, parent);
		// Scale is size × size × 1, so the box collider covers a size-wide square.
		go.transform.localScale = new Vector3(size, size, 1);
		go.AddComponent<BoxCollider>();
		go.AddComponent<Renderer>();
		return go;
	}

	/// <summary>
	/// Returns the component rather than the object; callers use .gameObject when they need the
	/// object.
	/// </summary>
	static T Target<T>(string name, float x, float y, float z, float size, Transform parent = null) where T : Component
	{
		return Box(name, x, y, z, size, parent).AddComponent<T>();
	}

	static SpriteText Text(string name, float x, float y, string text, Transform parent = null)
	{
		SpriteText t = Obj(name, x, y, 10, parent).AddComponent<SpriteText>();
		t.Text = text;
		return t;
	}

	static PackedSprite Sprite(GameObject go, params string[] anims)
	{
		// An existing PackedSprite is reused, so a second call appends animations. The first
		// animation given gets index 0, the sprite's default.
		PackedSprite sprite = go.GetComponent<PackedSprite>() ?? go.AddComponent<PackedSprite>();
		foreach (string anim in anims)
		{
			// "name:frames:framerate", a trailing ":loop" repeats it.
			string[] p = anim.Split(':');
			// "appear:4:4:loop" gives 4 frames at 4 per second, looping. Any fourth part, not only
			// "loop", sets looping.
			sprite.AddAnim(p[0], int.Parse(p[1]), float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture), p.Length > 3);
		}
		return sprite;
	}

	/// <summary>
	/// Two variants, e.g. Clips("shot") gives clips named shot1 and shot2.
	/// </summary>
	static AudioClip[] Clips(string name) { return new[] { new AudioClip(name + "1"), new AudioClip(name + "2") }; }

	static ParticleSystem Particles(string name)
	{
		// Each particle template removes itself one second after it is made, through DieAfterTime.
		// The component returned belongs to the prefab.
		GameObject go = new GameObject(name, typeof(ParticleSystem), typeof(DieAfterTime));
		go.GetComponent<DieAfterTime>()._time = 1f;
		return Engine.Prefab(go).GetComponent<ParticleSystem>();
	}

	/// <summary>
	/// playOnAwake and the fade-in flag both follow fadeInOnStart: false for the two level tracks,
	/// true for menu music.
	/// </summary>
	static AudioControllerClass Music(string name, bool fadeInOnStart)
	{
		GameObject go = Obj(name, 0, 0, 0);
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(name);
		source.playOnAwake = fadeInOnStart;
		AudioControllerClass music = go.AddComponent<AudioControllerClass>();
		music._maxVolume = 1f;
		music._fadeInOnStart = fadeInOnStart;
		return music;
	}

	/// <summary>
	/// Cameras are set apart on x: the main camera sits at 0 and the GUI camera at 1000, so GUI
	/// objects are placed near x 1000.
	/// </summary>
	static Camera Camera(string name, float x, string tag)
	{
		GameObject go = Obj(name, x, 0, 0);
		go.tag = tag;
		return go.AddComponent<Camera>();
	}

	static GameObject Points(string name, Color color)
	{
		GameObject go = Obj(name, 0, 0, 0);
		go.AddComponent<SpriteText>();
		// The color goes into the material's "_MainColor" property. PositivePoints is white and
		// NegativePoints black.
		go.AddComponent<Renderer>().material.SetColor("_MainColor", color);
		FadeOutAndScaleBehaviour fade = go.AddComponent<FadeOutAndScaleBehaviour>();
		// Upward speed of the points text while it fades and scales.
		fade._upSpeed = 5f;
		return Engine.Prefab(go);
	}

	public static void BuildLevel(Levels.LevelType type)
	{
		Camera main = Camera("Main Camera", 0, "MainCamera");
		Camera gui = Camera("GUI Camera", 1000, "Untagged");
		// The camera behaviour starts disabled.
		main.gameObject.AddComponent<CameraBehaviour>().enabled = false;

		Gun gun = Obj("Gun", 0, 0, 0).AddComponent<Gun>();
		gun._guiCamera = gui;
		gun._soundShot = Clips("shot");
		gun._genericHit = new AudioClip("genericHit");

		GameObject manager = Obj("Manager", 0, 0, 0);
		MainManager m = manager.AddComponent<MainManager>();
		m.noIntro = false;
		m._levelType = type;
		m._gun = gun;
		m._guiCamera = gui;
		// Texts at x 993 to 1007 sit around the GUI camera at x 1000.
		m._getReadyText = Text("GetReady", 1000, 0, "").gameObject;
		m._timerText = Text("Timer", 993, 5, "");
		m._pointsText = Text("Points", 1007, 5, "");
		// A collider box with no script, so it is only reachable by its name and position.
		Box("PauseButton", 1007.6f, 4.7f, 10, 1.5f);
		m._soundGetReadyCountdown3 = new AudioClip("countdown3");
		m._soundGetReadyCountdown2 = new AudioClip("countdown2");
		m._soundGetReadyCountdown1 = new AudioClip("countdown1");
		m._soundGetReadyCountdownGo = new AudioClip("countdownGo");
		m._soundNearEnd = new AudioClip("nearEnd");
		m._soundEnd = new AudioClip("end");
		m._easterUnlocked = new AudioClip("unlocked");
		m._soundHitTin = Clips("hitTin");
		m._soundHitGeneric = Clips("hitGeneric");
		m._soundHitFlower = Clips("hitFlower");
		m._soundHitEgg = Clips("hitEgg");
		m._soundHitChicken = Clips("hitChicken");
		m._soundHitBalloon = Clips("hitBalloon");
		m._soundHItApple = Clips("hitApple");
		m._soundHitBees = new AudioClip("hitBees");
		m._levelMusic = Music("LevelMusic", false);
		m._levelFinalMusic = Music("LevelFinalMusic", false);
		m._positivePointsObject = Points("PositivePoints", Color.white);
		m._negativePointsObject = Points("NegativePoints", Color.black);
		m._balloonRedDeadParticles = Particles("BalloonRedParticles");
		m._balloonGreenDeadParticles = Particles("BalloonGreenParticles");
		m._balloonBlueDeadParticles = Particles("BalloonBlueParticles");
		m._eggDeadParticles = Particles("EggParticles");
		m._canDeadParticles = Particles("CanParticles");
		m._birdDeadParticles = Particles("BirdParticles");
		m._flowerDeadParticles = Particles("FlowerParticles");
		m._appleDeadParticles = Particles("AppleParticles");
		m._bossDeadParticles = Particles("BossParticles");
		m._piratesBarrelParticles = Particles("BarrelParticles");
		m._piratesGoldParticles = Particles("GoldParticles");
		m._piratesCoconutParticles = Particles("CoconutParticles");
		m._winterWeihnachtskugelParticles = Particles("BaubleParticles");
		m._winterPackerlParticles = Particles("GiftParticles");

		// The finish menu at x 2000 and the pause menu at x 3000 keep each group away from the
		// others; their parts are parented to them.
		GameObject finish = Obj("FinishMenu", 2000, 0, 10);
		m._finishMenu = finish;
		m._nameField = Obj("NameField", 2000, 2, 10, finish.transform).AddComponent<UITextField>();
		m._finishName = Text("FinishName", 1995, 2, "Name", finish.transform);
		m._finishPoints = Text("FinishPoints", 2000, 0, "", finish.transform);
		m._gameOverText = Text("GameOverText", 2000, 4, "", finish.transform);
		m._gameOverBadge = Sprite(Obj("Badge", 2005, 0, 10, finish.transform), "badge:3:0");
		FacebookBehaviour facebook = Target<FacebookBehaviour>("FacebookButton", 2005, -4, 10, 2, finish.transform);
		facebook._logAppId = "game";
		// The log category is the level's scene name, e.g. SUMMER gives "mainScene".
		facebook._logCategory = Levels.GetLevel(type)._unityscene;
		m._facebookBehaviour = facebook;
		m._pauseMenu = Obj("PauseMenu", 3000, 0, 10);
		m._pauseMenuCenter = Obj("PauseMenuCenter", 3000, 0, 10, m._pauseMenu.transform);
		Text("PauseText", 3000, 2, "Paused", m._pauseMenu.transform);

		m._emitter = new ParticleEmitter[4];
		for (int i = 0; i < 4; i++)
		{
			// Four emitters at x -6, -2, 2 and 6, all starting inactive.
			m._emitter[i] = Obj("Emitter" + (i + 1), -6 + 4 * i, 0, 50).AddComponent<ParticleEmitter>();
			m._emitter[i].gameObject.active = false;
		}

		// Scenery is shared by every level; the switch then adds the level's own objects, with one
		// case for each of the four types.
		Scenery(type);
		switch (type)
		{
			case Levels.LevelType.EASTER: Easter(m); break;
			case Levels.LevelType.SUMMER: Summer(m); break;
			case Levels.LevelType.CHRISTMAS: Christmas(m); break;
			case Levels.LevelType.JUNGLE: Jungle(m); break;
		}
		// Each of the four level builders sets _bossChicken, so the boss object and its children
		// start deactivated.
		m._bossChicken.SetActiveRecursively(false);
	}

	static void Scenery(Levels.LevelType type)
	{
		Obj("Cloud1", -100, 45, 160).AddComponent<CloudBehaviour>();
		Obj("Cloud2", 60, 50, 160).AddComponent<CloudBehaviour>();
		GameObject background = Obj("Background", 0, -40, 200);
		// The background turns around a pivot 200 units below it.
		background.AddComponent<BackgroundBehaviour>().rotateAround = Obj("BackgroundPivot", 0, -240, 200);
		// The hills at x 0, 60 and 120 are children of the background, so they move with it.
		for (int i = 1; i <= 3; i++) Obj("Hill" + i, -60 + 60 * i, -30, 200, background.transform);
		Obj("Palm", 70, -25, 70).AddComponent<TreeShakeBehaviour>();
		GameObject ambience = Obj("Ambience", 0, 0, 0);
		ambience.AddComponent<AudioSource>().clip = new AudioClip("ambience");
		ambience.AddComponent<AudioAdaptToGameVolume>();
	}

	static void Spawners()
	{
		BalloonSpawnerBehaviour balloons = Obj("BalloonSpawner", 0, 0, 0).AddComponent<BalloonSpawnerBehaviour>();
		balloons._balloonRed = Balloon("BalloonRed", BalloonBehaviour.BalloonColor.RED);
		balloons._balloonGreen = Balloon("BalloonGreen", BalloonBehaviour.BalloonColor.GREEN);
		balloons._balloonBlue = Balloon("BalloonBlue", BalloonBehaviour.BalloonColor.BLUE);
		// The bird is built in the scene with a box of size 3 and then made a prefab for the
		// spawner.
		Obj("BirdSpawner", 0, 0, 0).AddComponent<BirdSpawnerBehaviour>()._bird = Engine.Prefab(Target<BirdBehaviour>("Bird", 0, 0, 0, 3).gameObject);
		FrontAppearSpawnerBehaviour front = Obj("FrontAppearSpawner", 0, 0, 0).AddComponent<FrontAppearSpawnerBehaviour>();
		front._bird = Engine.Prefab(Target<AppearFrontBehaviour>("Mole", 0, 0, 0, 6).gameObject);
	}

	static GameObject Balloon(string name, BalloonBehaviour.BalloonColor color)
	{
		BalloonBehaviour balloon = Target<BalloonBehaviour>(name, 0, 0, 0, 5);
		balloon._balloonColor = color;
		return Engine.Prefab(balloon.gameObject);
	}

	/// <summary>A better spawner with one area on each side of the level.</summary>
	static void BetterSpawner<T>(string name, GameObject prefab, float y, float z, int points) where T : BetterSpawnerBehaviour
	{
		// The prefab is made here, so callers pass a scene object.
		T spawner = Obj(name, 0, 0, 0).AddComponent<T>();
		spawner._toSpawnObject = Engine.Prefab(prefab);
		spawner._spawningAreas = new BetterSpawnerArea[2];
		for (int i = 0; i < 2; i++)
		{
			BetterSpawnerArea area = Obj(name + "Area" + (i + 1), -60 + 120 * i, y, z).AddComponent<BetterSpawnerArea>();
			area.transform.localScale = new Vector3(200, 10, 20);
			// Area 1 is at x -60 and area 2 at x 60; the second gives twice the points, e.g. 60
			// and 120 for sharks.
			area._points = points * (i + 1);
			area._minScaleFactor = 0.8f;
			area._maxScaleFactor = 1.2f;
			spawner._spawningAreas[i] = area;
		}
	}

	static void Easter(MainManager m)
	{
		// Twenty eggs in two rows of ten: i % 10 gives x from -45 to 45 in steps of 10, and i / 10
		// gives y -20 or -10. Egg 11 sits at (-45, -10).
		for (int i = 0; i < 20; i++) Target<EggBehaviour>("Egg" + (i + 1), -45 + 10 * (i % 10), -20 + 10 * (i / 10), 60, 4);
		BossChickenBehaviour boss = Target<BossChickenBehaviour>("BossChicken", 0, -10, 50, 10);
		// "appear" is index 0 and loops. The five one-shot animations, three frames at 6 per
		// second (half a second), fall back to it when they end.
		Sprite(boss.gameObject, "appear:4:4:loop", "dead1:3:6", "dead2:3:6", "dead3:3:6", "dead4:3:6", "disappear:3:6");
		m._bossChicken = boss.gameObject;
		Flower();
		Target<BeeBehaviour>("Bees", 30, 5, 55, 5);
		Target<ShootFallDownBehaviour>("Apple", 45, 10, 65, 3);
		Target<DoseBehaviour>("Can", -30, -22, 50, 3);
		// "hidden" is the default; "step" runs ten frames at 5 per second, two seconds, then
		// returns to "hidden".
		Sprite(Target<StepSideBehaviour>("StepSide", 35, -20, 50, 8).gameObject, "hidden:1:0:loop", "step:10:5");
		Spawners();
	}

	static void Flower()
	{
		FlowerBehaviour flower = Target<FlowerBehaviour>("Flower", -40, -22, 55, 4);
		// The top part is a child placed 4 units above the flower.
		flower._flowerOben = Obj("FlowerTop", -40, -18, 55, flower.transform);
		Sprite(flower.gameObject, "bloom:1:0", "shot:1:0");
	}

	static void Summer(MainManager m)
	{
		// In this level the ship fills the boss slot.
		BossShipBehaviour ship = Target<BossShipBehaviour>("BossShip", 70, 10, 80, 12);
		m._bossChicken = ship.gameObject;
		// Barrels at x -38, -29, -20 and -11.
		for (int i = 0; i < 4; i++) Target<BarrelBehaviour>("Barrel" + (i + 1), -38 + 9 * i, -25, 55, 4);
		// Piles at x 0, 11, 22 and 33, each with four one-frame looks from full to its third hit.
		for (int i = 0; i < 4; i++) Sprite(Target<BarrelsPileBehaviour>("BarrelsPile" + (i + 1), 11 * i, -25, 60, 6).gameObject, "full:1:0", "hit1:1:0", "hit2:1:0", "hit3:1:0");
		Target<CoconutBehaviour>("Coconut", 40, 20, 60, 3);
		Target<GoldBehaviour>("Gold", -20, -18, 45, 3);
		// The sun uses the same behaviour and animations as the Christmas moon.
		Sprite(Target<MoonBehaviour>("Sun", -80, 40, 150, 10).gameObject, "shine:1:0", "shot:1:0");
		BetterSpawner<BetterSharkSpawnerBehaviour>("SharkSpawner", Target<SharkBehaviour>("Shark", 0, 0, 0, 6).gameObject, -35, 90, 60);
		GameObject surfer = Target<SurferBehaviour>("Surfer", 0, 0, 0, 6).gameObject;
		Sprite(surfer, "ride:4:8:loop", "trick:4:8:loop");
		// The surfer's animations are added before BetterSpawner makes it a prefab.
		BetterSpawner<BetterSurferSpawnerBehaviour>("SurferSpawner", surfer, -28, 110, 80);
		BetterSpawner<BetterBirdSpawnerBehaviour>("BirdSpawner", Target<BirdBehaviour>("Seagull", 0, 0, 0, 3).gameObject, 30, 120, 100);
	}

	static void Christmas(MainManager m)
	{
		// Built with Obj, not Target, so it has no collider. It is listed by Show as a moving
		// object.
		SantaKlausBehaviour santa = Obj("SantaKlaus", 0, 30, 100).AddComponent<SantaKlausBehaviour>();
		// Only the start x is set here, while the jungle monkey also sets an end x.
		santa._fromX = -100;
		santa._speed = 10;
		santa._packerlObject = Gift("Gift");
		m._bossChicken = santa.gameObject;
		// Presents use the same 2 × 10 grid as the Easter eggs.
		for (int i = 0; i < 20; i++) Target<WinterPackerlBehaviour>("Present" + (i + 1), -45 + 10 * (i % 10), -20 + 10 * (i / 10), 60, 4);
		Target<WinterWeihnachtsKugelBehaviour>("Bauble", -45, 15, 60, 3);
		// The looping idle animation is the default; "hit" lasts one second (5 frames at 5) and
		// "wave" one second (10 at 10).
		Sprite(Target<SnowmanBehaviour>("Snowman", 45, 15, 60, 8).gameObject, "idle:1:1:loop", "hit:5:5", "wave:10:10");
		Sprite(Target<MoonBehaviour>("Moon", -80, 40, 150, 10).gameObject, "shine:1:0", "shot:1:0");
		GameObject lights = Obj("TreeLights", 80, -10, 70);
		// Four frames at 2 per second, so one light cycle takes two seconds.
		Sprite(lights, "idle:4:2:loop");
		lights.AddComponent<TreeLightTimeSettingBehaviour>();
		Spawners();
	}

	static GameObject Gift(string name)
	{
		PackerlFallDownBehaviour gift = Target<PackerlFallDownBehaviour>(name, 0, 0, 0, 4);
		// Red is animation 0, the default look.
		Sprite(gift.gameObject, "red:1:0", "green:1:0");
		return Engine.Prefab(gift.gameObject);
	}

	static void Jungle(MainManager m)
	{
		// The monkey reuses the Santa behaviour and moves from x -60 to 80 at speed 4, dropping
		// fruit templates.
		SantaKlausBehaviour monkey = Obj("FruitMonkey", 0, 30, 70).AddComponent<SantaKlausBehaviour>();
		monkey._fromX = -60;
		monkey._toX = 80;
		monkey._speed = 4;
		monkey._packerlObject = Gift("Fruit");
		BossShipBehaviour boss = Target<BossShipBehaviour>("JungleBoss", 70, 10, 80, 12);
		m._bossChicken = boss.gameObject;
		Sprite(Target<JungleLianeBehaviour>("Liane", 0, 20, 40, 6).gameObject, "swing:1:0");
		Target<BeeBehaviour>("Bees", 30, 5, 55, 5);
		Flower();
		// The simple spawners are shared with Easter and Christmas; Summer uses the area-based
		// ones.
		Spawners();
	}

	public static void BuildMenu()
	{
		Camera("Main Camera", 0, "MainCamera");
		GameObject menu = Obj("Menu", 0, 0, 0);
		VolumeControllerBehaviour volume = menu.AddComponent<VolumeControllerBehaviour>();
		volume._musicToggle = Obj("MusicToggle", 0, 0, 0).AddComponent<UIStateToggleBtn>();
		volume._soundToggle = Obj("SoundToggle", 0, 0, 0).AddComponent<UIStateToggleBtn>();
		// Menu music fades in on start, unlike the level tracks.
		volume._menuMusic = Music("MenuMusic", true);

		PersonalAdProviderBehaviour ad = Obj("GuiAd", 0, 0, 0).AddComponent<PersonalAdProviderBehaviour>();
		ad._appId = "game";
		ad._adBackgroundTexture = new Texture2D(1, 1) { name = "adBackground" };
		ad._adBackgroundStyle = new GUIStyle();
		ad._adImageStyle = new GUIStyle();
		ad._adHeaderStyle = new GUIStyle();
		ad._adDescriptionStyle = new GUIStyle();
		// Ad layout is given for a 480 × 320 screen and anchored bottom-middle, 10 units off the
		// edge.
		ad.nativeScreenWidth = 480;
		ad.nativeScreenHeight = 320;
		ad._verticalAlignment = PersonalAdProviderBehaviour.VerticalAlignment.BOTTOM;
		ad._horizontalAlignment = PersonalAdProviderBehaviour.HorizontalAlignment.MIDDLE;
		ad.offsetY = 10;

		PersonalAd3dBehaviour ad3d = Target<PersonalAd3dBehaviour>("Ad3d", 30, 10, 60, 16);
		ad3d._appId = "game";
		ad3d._clickable = true;

		// FingerGestures' Update raycasts from the main camera and raises taps and long presses on
		// toolbox components under the mouse. Without this object, TapTarget gets neither.
		Obj("FingerGestures", 0, 0, 0).AddComponent<FingerGestures>();
		Obj("Follower", 0, 0, 30).AddComponent<MoveToFinger>();
		TBTap tap = Target<TBTap>("TapTarget", -30, 10, 40, 8);
		// Both handlers print, so the output shows which gesture fired on which object.
		tap.OnTap += sender => Console.WriteLine("tap on " + sender.name);
		tap.gameObject.AddComponent<TBLongPress>().OnLongPress += sender => Console.WriteLine("long press on " + sender.name);
		// Program.Step finds this object by the name "DebugDisplay", so that name has to stay.
		Obj("DebugDisplay", 0, 0, 0).AddComponent<DebugDisplay>()._useOnScreen = true;
	}

	public static void BuildHighscore()
	{
		Camera("Main Camera", 0, "MainCamera");
		HighscoreBehaviour h = Obj("Highscore", 0, 0, 0).AddComponent<HighscoreBehaviour>();
		// Four tab buttons across the top at x -9, -3, 3 and 9.
		h._buttonDaily = Text("DailyButton", -9, 8, "Daily");
		h._buttonWeekly = Text("WeeklyButton", -3, 8, "Weekly");
		h._buttonEver = Text("AllTimeButton", 3, 8, "All time");
		h._buttonLocal = Text("LocalButton", 9, 8, "Local");
		h._buttonBestMatch = Obj("BestMatchButton", 9, -8, 10);
		// The match text is a child at the same spot as its button object.
		h._buttonMathHighscore = Text("BestMatchText", 9, -8, "Match", h._buttonBestMatch.transform);
		h._textPlaces = new SpriteText[10];
		h._textNames = new SpriteText[10];
		h._textScores = new SpriteText[10];
		h._device = new SpriteText[10];
		for (int i = 0; i < 10; i++)
		{
			// Ten rows from y 6 down to -3, with columns at x -9 (place), -5 (name), 3 (score) and
			// 7 (device).
			h._textPlaces[i] = Text("Place" + (i + 1), -9, 6 - i, "");
			h._textNames[i] = Text("Name" + (i + 1), -5, 6 - i, "");
			h._textScores[i] = Text("Score" + (i + 1), 3, 6 - i, "");
			h._device[i] = Text("Device" + (i + 1), 7, 6 - i, "");
		}
		// All four level titles sit at the same point, (0, 10).
		h._summerText = Text("SummerText", 0, 10, "Summer").gameObject;
		h._countryText = Text("EasterText", 0, 10, "Easter").gameObject;
		h._xmasText = Text("XmasText", 0, 10, "X-Mas").gameObject;
		h._jungleText = Text("JungleText", 0, 10, "Jungle").gameObject;
		h._skin = new GUISkin();
		h._highscoreBg = new Texture2D(1, 1) { name = "highscoreBackground" };
		h._myScoreStyle = new GUIStyle();
	}
}
