/*
 * Plays rounds through Host, with Host.Round and Host.Finished as starting points and Host.Manager
 * giving direct access to the round manager's fields. The tests push time, taps, drags, key
 * presses and messages through the host. They then check on-screen texts, objects, the camera,
 * Time.timeScale, PlayerPrefs and the Host.Output log. The last three tests share AssertLocalBest,
 * which reads the stored local highscores back through a new table.
 */
using Irrelevant;
using UnityEngine;
using Xunit;

/// <summary>A round with MainManager: countdown, timer, rating, shooting, boss unlock, scroll, pause and what follows.</summary>
public class RoundTests
{
	[Fact]
	public void A_round_counts_down_runs_45_seconds_and_shows_the_finish_menu()
	{
		using var host = new Host("mainScene");
		// At 0.6 s the countdown shows 3; by about 3.8 s it reads "Go !".
		host.Wait(0.6f);
		Assert.Equal("Get Ready!\n3", Host.Text("GetReady"));
		host.Wait(3.2f);
		Assert.Equal("Go !", Host.Text("GetReady"));
		// After the 45 s of play the timer shows 0.00 and "Time's up!", but the finish menu
		// appears only about 3 s later.
		host.Wait(45.3f);
		Assert.Equal("0.00", Host.Text("Timer"));
		Assert.Equal("Time's up!", Host.Text("GetReady"));
		Assert.Null(Host.Find("FinishMenu"));
		host.Wait(3f);
		Assert.Equal("0", Host.Text("FinishPoints"));
		Assert.Equal("PressMe", Host.Get<UITextField>("NameField").Text);
		Assert.Equal(2000f, Host.Manager._guiCamera.transform.position.x);
		foreach (string cue in new[] { "countdown3", "countdown2", "countdown1", "countdownGo", "nearEnd", "end", "LevelMusic", "LevelFinalMusic" })
			Assert.Contains("sound " + cue, host.Output);
		// Split returns one more piece than there are matches, so this asserts exactly nine
		// near-end cues.
		Assert.Equal(9, host.Output.Split("sound nearEnd").Length - 1);
	}

	/// <summary>
	/// The rows sit at the rating steps: 0, 401, 801, 1600 and 1601 points. The pair 1600 and 1601
	/// puts the step from "Perfect Score!" to "Exceptional!" between them, and a badge frame of -1
	/// means no Badge object is expected.
	/// </summary>
	[Theory]
	[InlineData("mainScene", 0, "You can do better!", -1, "Summer")]
	[InlineData("easterScene", 401, "Well done!", -1, "Easter")]
	[InlineData("christmasScene", 801, "You Rock!", 2, "X-Mas")]
	[InlineData("mainScene", 1600, "Perfect Score!", 1, "Summer")]
	[InlineData("jungleScene", 1601, "Exceptional!", 0, "Jungle")]
	public void The_finish_menu_rates_the_points_by_the_levels_thresholds(string scene, int points, string rating, int badgeFrame, string level)
	{
		using var host = Host.Round(scene);
		Host.Manager.LaunchPoints(Vector3.zero, points);
		// Setting _time to 0.01 ends the round almost at once, so the finish menu is up 3.2 s
		// later.
		Host.Manager._time = 0.01f;
		host.Wait(3.2f);
		Assert.Equal(rating, Host.Text("GameOverText"));
		Assert.Equal(points.ToString(), Host.Text("FinishPoints"));
		Assert.Equal(badgeFrame >= 0, Host.Find("Badge") != null);
		if (badgeFrame >= 0) Assert.Equal(badgeFrame, Host.Get<PackedSprite>("Badge").CurFrame);
		host.Send("FacebookButton", "OnTestFacebook");
		// The share caption carries the rating in bold, the points and the level's display name,
		// such as "Summer" for mainScene.
		Assert.Contains("caption: <b>" + rating + "</b> You achieved " + points + " points at the " + level + " Level", host.Output);
	}

	[Fact]
	public void A_tap_on_a_target_scores_it_with_a_rising_fading_label_particles_and_sounds()
	{
		using var host = Host.Round("easterScene");
		host.Tap("Can");
		Assert.Null(Host.Find("Can"));
		// The can is worth 40; the -15 launched below brings the total to 25.
		Assert.Equal(40, Host.Points);
		GameObject label = Host.Find("PositivePoints(Clone)");
		Assert.Equal("40", label.GetComponent<SpriteText>().Text);
		Assert.Contains("particles CanParticles(Clone) 30", host.Output);
		Assert.Contains("sound hitTin", host.Output);
		Assert.Contains("sound shot", host.Output);
		float y = label.transform.position.y;
		host.Wait(0.5f);
		Assert.True(label.transform.position.y > y);
		// Half a second on, the label has risen and its _MainColor alpha is below 0.6; by 1.1 s
		// the label is gone.
		Assert.True(label.renderer.material.GetColor("_MainColor").a < 0.6f);
		host.Wait(0.6f);
		Assert.Null(Host.Find("PositivePoints(Clone)"));
		Host.Manager.LaunchPoints(Vector3.zero, -15);
		Assert.Equal("-15", Host.Text("NegativePoints(Clone)"));
		Assert.Equal(25, Host.Points);
	}

	[Fact]
	public void A_tap_on_the_pause_button_or_before_the_countdown_ends_fires_nothing()
	{
		using var host = new Host("easterScene");
		// At 3 s the countdown has not yet reached "Go !" (about 3.8 s in the first test), so a
		// tap on the can neither hits it nor fires.
		host.Wait(3f);
		host.Tap("Can");
		Assert.NotNull(Host.Find("Can"));
		host.Wait(1.2f);
		// By 4.2 s play is on, yet a tap on the pause button fires no shot, while a tap on empty
		// screen fires one and scores nothing.
		host.Tap("PauseButton");
		Assert.DoesNotContain("sound shot", host.Output);
		host.Tap(new Vector3(240, 300, 0));
		Assert.Contains("sound shot", host.Output);
		Assert.Equal(0, Host.Points);
	}

	[Fact]
	public void The_last_counted_hit_unlocks_the_boss_at_the_camera_and_locks_scrolling_until_it_is_gone()
	{
		using var host = Host.Round("easterScene");
		// With two counted hits left, the first hit leaves one and shows no message; the second
		// reaches zero and unlocks the boss.
		Host.Manager._eggsLeft = 2;
		host.Tap("Egg1");
		Assert.Null(Host.Find("GetReady"));
		host.Drag(300, 100);
		host.Tap("Egg2");
		Assert.Equal("EASTER\nBonus!", Host.Text("GetReady"));
		Assert.True(Host.Get<ParticleEmitter>("Emitter1").emit);
		// After 2.1 s the bonus emitters are off and the boss sits at the camera's x. Drags then
		// leave the camera still until OnBossChickenWeg.
		host.Wait(2.1f);
		Assert.False(Host.Get<ParticleEmitter>("Emitter4").emit);
		float cameraX = Camera.main.transform.position.x;
		Assert.Equal(cameraX, Host.Find("BossChicken").transform.position.x);
		host.Drag(300, 100);
		Assert.Equal(cameraX, Camera.main.transform.position.x);
		Host.Manager.OnBossChickenWeg();
		host.Drag(300, 100);
		Assert.True(Camera.main.transform.position.x > cameraX);
	}

	[Theory]
	[InlineData("mainScene", "Barrel1", "Boss Ship\nUnlocked!", "BossShip")]
	[InlineData("christmasScene", "Present1", "Santa Claus\nHas Arrived!", "SantaKlaus")]
	public void Each_level_unlocks_its_boss_with_its_message(string scene, string counted, string message, string boss)
	{
		using var host = Host.Round(scene);
		Host.Manager._eggsLeft = 1;
		host.Tap(counted);
		Assert.Equal(message, Host.Text("GetReady"));
		host.Wait(2.1f);
		Assert.NotNull(Host.Find(boss));
		Assert.Equal(0f, Camera.main.transform.position.x);
	}

	[Fact]
	public void Falling_objects_count_towards_the_boss_in_the_jungle_only()
	{
		using var christmas = Host.Round("christmasScene");
		Host.Manager._eggsLeft = 1;
		// In the Christmas level this hit leaves the count at 1; in the jungle the same call uses
		// it up and unlocks the special.
		Host.Manager.OnWeihnachtskugelShot(Vector3.zero);
		Assert.Equal(1, Host.Manager._eggsLeft);
		// The Christmas host is disposed before the jungle round opens, so the two rounds do not
		// overlap.
		christmas.Dispose();
		using var jungle = Host.Round("jungleScene");
		Host.Manager._eggsLeft = 1;
		Host.Manager.OnWeihnachtskugelShot(Vector3.zero);
		Assert.Equal("Jungle Special\nUnlocked!", Host.Text("GetReady"));
	}

	[Fact]
	public void A_drag_moves_the_camera_against_the_finger_within_its_bounds_and_fires_no_shot()
	{
		using var host = Host.Round("mainScene");
		// Moving the finger 200 pixels left moves the camera 1.6 right, and the reverse drag
		// returns it to 0. With _dragFactor at 10, a 400-pixel drag is expected to stop at
		// _cameraMaxX.
		host.Drag(300, 100);
		Assert.Equal(1.6f, Camera.main.transform.position.x, 3);
		host.Drag(100, 300);
		Assert.Equal(0f, Camera.main.transform.position.x, 3);
		Assert.DoesNotContain("sound shot", host.Output);
		Host.Manager._dragFactor = 10f;
		host.Drag(400, 0);
		Assert.Equal(Host.Manager._cameraMaxX, Camera.main.transform.position.x);
	}

	[Fact]
	public void Escape_pauses_and_resumes_and_OnPauseOk_goes_to_the_main_menu()
	{
		using var host = Host.Round("mainScene");
		Vector3 guiCamera = Host.Manager._guiCamera.transform.position;
		// Pausing sets Time.timeScale to 0.001, not 0, and moves the GUI camera to x 3000.
		host.Key(KeyCode.Escape);
		Assert.NotNull(Host.Find("PauseMenu"));
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Equal(3000f, Host.Manager._guiCamera.transform.position.x);
		string timer = Host.Text("Timer");
		host.Wait(1f);
		Assert.Equal(timer, Host.Text("Timer"));
		// The second Escape restores scale 1 and the GUI camera's earlier position. OnPauseOk from
		// a new pause also leaves the scale at 1 when the menu loads.
		host.Key(KeyCode.Escape);
		Assert.Null(Host.Find("PauseMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(guiCamera, Host.Manager._guiCamera.transform.position);
		host.Key(KeyCode.Escape);
		host.Send("Manager", "OnPauseOk");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Host.Find("Menu"));
	}

	/// <summary>
	/// Reads slot 0, the best entry, from a new table loaded from saved data, so the check covers
	/// what was stored.
	/// </summary>
	static void AssertLocalBest(string scene, string name, int score)
	{
		var table = new LocalHighscore();
		table.LoadAllHighscores(Levels.GetLevels());
		table.GetEntry(scene, 0, out string best, out int points);
		Assert.Equal((name, score), (best, points));
	}

	[Fact]
	public void After_a_round_Escape_saves_the_local_highscore_and_goes_to_the_main_menu()
	{
		using var host = Host.Finished("Ann");
		host.Key(KeyCode.Escape);
		Assert.NotNull(Host.Find("Menu"));
		AssertLocalBest("easterScene", "Ann", 25);
	}

	[Fact]
	public void OnRetry_saves_the_name_and_score_and_reloads_the_level()
	{
		using var host = Host.Finished("Bob");
		host.Send("Manager", "OnRetry");
		// The 0.1 s wait lets the level reload, after which the new round's timer reads 45.00.
		host.Wait(0.1f);
		Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));
		AssertLocalBest("easterScene", "Bob", 25);
		Assert.Contains("LoadLevel easterScene", host.Output);
		Assert.Equal("45.00", Host.Text("Timer"));
	}

	[Fact]
	public void OnContinue_hands_the_round_to_the_highscore_screen()
	{
		using var host = Host.Finished("Cid");
		host.Send("Manager", "OnContinue");
		// OnContinue hands the round over through HighscoreBehaviour's static fields: action 2,
		// the name, the score as text and the level type.
		Assert.Equal((2, "Cid", "25", Levels.LevelType.EASTER), (HighscoreBehaviour._action, HighscoreBehaviour._nameToAdd, HighscoreBehaviour._scoreToAdd, HighscoreBehaviour._levelTypeToAdd));
		Assert.NotNull(Host.Find("Highscore"));
		Assert.Equal("Cid", PlayerPrefs.GetString("PlayerName"));
	}
}
