/*
 * Drives menu and level scenes through a Host that advances simulated time with Wait, delivers
 * messages with Send, and feeds taps and held fingers. Each test then checks object state, the
 * Engine.Drawn list or the Host.Output text. Each test opens its own Host in a using declaration,
 * so the host is disposed when the test ends. The volume and highscore tests also reload
 * PlayerPrefs, so they check only values that survive a reload.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Volume, scenery, the step-scroll camera, the finger components, DebugDisplay and LocalHighscore.</summary>
public class MenuTests
{
	[Fact]
	public void Volume_toggles_switch_state_fade_the_menu_music_and_are_kept_for_the_game()
	{
		using var host = new Host("mainMenuScene");
		AudioSource music = Host.Get<AudioSource>("MenuMusic");
		host.Wait(2.1f);
		Assert.Equal(1f, music.volume);
		host.Send("Menu", "OnMusicToggle");
		host.Send("Menu", "OnSoundToggle");
		Assert.Equal((1, 1), (Host.Get<UIStateToggleBtn>("MusicToggle").StateNum, Host.Get<UIStateToggleBtn>("SoundToggle").StateNum));
		host.Wait(1f);
		// A volume between 0.4 and 0.6 one second after the toggle, and 0 after 2.1 s, fits a fade
		// from 1 down to 0 over about two seconds.
		Assert.InRange(music.volume, 0.4f, 0.6f);
		host.Wait(1.1f);
		Assert.Equal(0f, music.volume);
		// Quitting, reloading PlayerPrefs and resetting the static _soundVolume to 1 leave the
		// saved toggle state as the only source for the reloaded menu. SoundToggle at 1 therefore
		// shows that the off state was stored.
		Engine.Quit();
		PlayerPrefs.Reload();
		VolumeControllerBehaviour._soundVolume = 1f;
		Engine.Load("mainMenuScene");
		Assert.Equal(1, Host.Get<UIStateToggleBtn>("SoundToggle").StateNum);
		host.Send("Menu", "OnMusicToggle");
		Assert.Equal(0, Host.Get<UIStateToggleBtn>("MusicToggle").StateNum);
		Engine.Load("easterScene");
		host.Wait(1f);
		// With sound off, the Easter level's Ambience plays at volume 0 and the countdown cue is
		// logged with volume 0.
		Assert.Equal(0f, Host.Get<AudioSource>("Ambience").volume);
		Assert.Contains("sound countdown3 (volume 0)", host.Output);
	}

	[Fact]
	public void Clouds_wrap_the_background_turns_and_resets_trees_shake_and_lights_take_their_frame_time()
	{
		using var host = new Host("christmasScene");
		Transform background = Host.Find("Background").transform;
		Vector3 start = background.position;
		host.Wait(0.5f);
		Assert.InRange(background.rotation.eulerAngles.z, 2f, 3f);
		Assert.NotEqual(start, background.position);
		host.Wait(0.55f);
		Assert.True(background.rotation.eulerAngles.z < 0.5f);
		Assert.Equal(45f, Host.Find("Hill3").transform.rotation.eulerAngles.z, 1);
		GameObject cloud = Host.Find("Cloud1");
		// At x 199.9, just short of 200, the cloud is expected to wrap within 0.1 s to about -229.
		cloud.transform.position = new Vector3(199.9f, 45, 160);
		host.Wait(0.1f);
		Assert.InRange(cloud.transform.position.x, -230f, -228f);
		Assert.Equal(Mathf.Sin(Host.Get<TreeShakeBehaviour>("Palm")._timer) * 10f, Host.Find("Palm").transform.rotation.eulerAngles.z, 1);
		Assert.Equal(0.5f, Host.Get<PackedSprite>("TreeLights").GetAnim("idle").framerate);
	}

	[Fact]
	public void The_step_scroll_camera_eases_one_step_at_a_time_within_its_counts()
	{
		using var host = new Host("mainScene");
		CameraBehaviour cam = Camera.main.GetComponent<CameraBehaviour>();
		cam.enabled = true;
		cam.OnScrollRight();
		host.Wait(0.25f);
		// x lies between 2 and 5 after 0.25 s, and the camera reaches 25 by 1.05 s. A steady move
		// would already be at least 25 × 0.25 / 1.05 ≈ 5.95 by then, so the step eases in.
		Assert.InRange(Camera.main.transform.position.x, 2f, 5f);
		host.Wait(0.8f);
		Assert.Equal(25f, Camera.main.transform.position.x);
		cam.OnScrollRight();
		host.Wait(1.1f);
		Assert.Equal(25f, Camera.main.transform.position.x);
		// From 25, three steps left are asked for but only two run, so the camera stops at -25,
		// one step left of the start, just as the right side allows only one step.
		cam.OnScrollLeft();
		cam.OnScrollLeft();
		cam.OnScrollLeft();
		host.Wait(1.1f);
		Assert.Equal(-25f, Camera.main.transform.position.x);
	}

	[Fact]
	public void A_finger_down_moves_the_follower_a_tap_and_a_long_press_reach_their_object()
	{
		using var host = new Host("mainMenuScene");
		host.Tap(new Vector3(100, 200, 0));
		// A finger down at screen (100, 200) puts the Follower at the world point 30 units in
		// front of the camera.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(100, 200, 30)), Host.Find("Follower").transform.position);
		TBTap tap = Host.Get<TBTap>("TapTarget");
		// Aiming the tap's message at Menu's OnMusicToggle makes the tap visible: MusicToggle
		// moving to state 1 shows that the message went out.
		tap.message.target = Host.Find("Menu");
		tap.message.methodName = "OnMusicToggle";
		host.Tap("TapTarget");
		Assert.Contains("tap on TapTarget", host.Output);
		Assert.Equal(Host.At("TapTarget"), (Vector3)tap.FingerPos);
		Assert.Equal(1, Host.Get<UIStateToggleBtn>("MusicToggle").StateNum);
		Vector3 p = Host.At("TapTarget");
		// Holding for 33 steps and then lifting yields a long press, while the output still holds
		// exactly one "tap on". The hold is therefore not also reported as a tap.
		for (int i = 0; i < 33; i++) host.Step(p, true);
		host.Step(p, false);
		Assert.Contains("long press on TapTarget", host.Output);
		Assert.Single(host.Output.Split("tap on").Skip(1));
	}

	[Fact]
	public void DebugDisplay_logs_by_type_hides_switched_off_subtypes_and_draws_on_screen_messages()
	{
		using var host = new Host("mainMenuScene");
		DebugDisplay debug = DebugDisplay.Instance();
		debug.Log("net", "plain");
		debug.LogWarning("careful");
		debug.LogError("broken");
		debug.LogFatalError("net", "fatal");
		var subtypes = (Dictionary<string, bool>)typeof(DebugDisplay).GetField("_enableSubType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(debug);
		subtypes["net"] = false;
		debug.LogError("net", "hidden");
		// Carriage returns are stripped so the check works with either line ending. The "net" line
		// logged before the switch-off still appears.
		Assert.Contains("plain\nWarning: careful\nError: broken\nError: fatal\n", host.Output.Replace("\r", ""));
		Assert.DoesNotContain("hidden", host.Output);
		debug.OnScreenMsg("first");
		debug.OnScreenMsg("second");
		// One 30 fps frame lets the queued messages draw: 300 by 20 labels start at (10, 10) and
		// stack 20 pixels apart in the order sent.
		host.Wait(1f / 30f);
		Assert.Equal(new[] { "label \"first\" at (x:10, y:10, width:300, height:20)", "label \"second\" at (x:10, y:30, width:300, height:20)" }, Engine.Drawn.FindAll(d => d.StartsWith("label")));
	}

	[Fact]
	public void LocalHighscore_keeps_each_levels_ten_best_best_first_across_a_restart()
	{
		using var host = new Host("mainMenuScene");
		var table = new LocalHighscore();
		table.LoadAllHighscores(Levels.GetLevels());
		// Even i scores 100 and odd i scores i. That gives six 100s (P2 to P12) plus 1, 3, 5, 7, 9
		// and 11; only ten are kept, so P1 and P3 drop out.
		for (int i = 1; i <= 12; i++) table.AddEntry("mainScene", "P" + i, i % 2 == 0 ? 100 : i);
		table.AddEntry("jungleScene", "J", 5);
		table.SaveAllHighscore();
		PlayerPrefs.Reload();
		var loaded = new LocalHighscore();
		loaded.LoadAllHighscores(Levels.GetLevels());
		var names = new List<string>();
		for (int i = 0; i < 10; i++)
		{
			loaded.GetEntry("mainScene", i, out string name, out int score);
			names.Add(name + ":" + score);
		}
		// Equal scores of 100 stay in the order they were added, followed by 11, 9, 7 and 5, best
		// first.
		Assert.Equal(new[] { "P2:100", "P4:100", "P6:100", "P8:100", "P10:100", "P12:100", "P11:11", "P9:9", "P7:7", "P5:5" }, names);
		// The jungle table got one entry, so its slot 1 is empty and reads as "---" with 0.
		loaded.GetEntry("jungleScene", 1, out string empty, out int zero);
		Assert.Equal(("---", 0), (empty, zero));
	}
}
