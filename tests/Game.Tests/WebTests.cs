using System.IO;
using System.Linq;
using Irrelevant;
using UnityEngine;
using Xunit;

/// <summary>The jobs that reach the web servers' stand-ins: post, event log, highscores and ads.</summary>
public class WebTests
{
	[Fact]
	public void A_posted_dialog_logs_the_outcome_and_opens_the_highscore_screen_which_posts_the_score()
	{
		// One egg hit gives the 25 points that the caption and the posted score carry.
		using var host = Host.Finished("Dee Dee", true);
		host.Send("FacebookButton", "OnTestFacebook");
		// The button's collider stays off while a dialog is open, so it cannot be sent twice.
		Assert.False(Host.Find("FacebookButton").collider.enabled);
		Assert.Contains("caption: <b>You can do better!</b> You achieved 25 points at the Easter Level", host.Output);
		host.Send("FacebookManager", "dialogCompletedWithUrl", "post_id=7&x=1");
		host.Wait(0.5f);
		Assert.Contains("event appId=game category=easterScene text=Facebook Dialog With Url Completed - Posted platform=android details=post_id=7&x=1", host.Output);
		Assert.Contains("score Dee Dee 25 level 0 device 0", host.Output);
		// After the post the action is back to 0, the value a plain load with nothing to add uses.
		Assert.Equal(0, HighscoreBehaviour._action);
		host.Send("Highscore", "OnAllTime");
		Assert.Equal(("Dee Dee", "25"), (Host.Text("Name1"), Host.Text("Score1")));
		// Yellow marks the player's own entry.
		Assert.Equal(Color.yellow, Host.Get<SpriteText>("Name1").Color);
	}

	/// <summary>
	/// Each answer other than a URL with a post_id takes the failure path; dialogFailed gets no
	/// argument, so its logged error is empty.
	/// </summary>
	[Theory]
	[InlineData("dialogDidNotComplete", "Facebook Dialog not Completed")]
	[InlineData("dialogFailed", "Facebook Dialog Failed: ")]
	[InlineData("dialogCompleted", "Facebook Dialog Completed")]
	[InlineData("dialogCompletedWithUrl", "Facebook Dialog With Url Completed - Cancelled?")]
	public void Other_answers_run_the_failure_action_log_and_free_the_button(string answer, string logged)
	{
		using var host = Host.Finished("Eve", true);
		host.Send("FacebookButton", "OnTestFacebook");
		host.Send("FacebookManager", answer);
		Assert.True(Host.Find("FacebookButton").collider.enabled);
		Assert.NotNull(Host.Find("FinishMenu"));
		Assert.Contains("event appId=game category=easterScene text=" + logged, host.Output);
		host.Send("FacebookButton", "OnTestFacebook");
		// Splitting on the init marker and skipping the first part counts its occurrences: two
		// dialogs, one init.
		Assert.Single(host.Output.Split("FacebookAndroid.init").Skip(1));
	}

	[Fact]
	public void OnContinue_stores_locally_and_loads_every_levels_lists_with_the_players_place()
	{
		using var host = Host.Finished("Fay", true);
		host.Send("Manager", "OnContinue");
		host.Wait(0.5f);
		// Four "Got scores" lines, one for each level list the highscore screen pages through.
		Assert.Equal(4, host.Output.Split("Got scores").Length - 1);
		Assert.Equal(("Fay", "25"), (Host.Text("Name1"), Host.Text("Score1")));
		Assert.Null(Host.Find("BestMatchButton"));
		host.Send("Highscore", "OnWeekly");
		Assert.NotNull(Host.Find("BestMatchButton"));
		Assert.Equal("Match", Host.Text("BestMatchText"));
		host.Send("Highscore", "OnToggleBestMatch");
		Assert.Equal("Best", Host.Text("BestMatchText"));
		// The level order here runs Jungle, Easter, Summer, X-Mas, so going back twice from Summer
		// lands on Jungle.
		host.Send("Highscore", "OnNextLevel");
		Assert.NotNull(Host.Find("SummerText"));
		Assert.Null(Host.Find("BestMatchButton"));
		host.Send("Highscore", "OnPrevLevel");
		host.Send("Highscore", "OnPrevLevel");
		Assert.NotNull(Host.Find("JungleText"));
		host.Send("Highscore", "OnBackToMenu");
		Assert.Contains("LoadLevel levelSelectScene", host.Output);
	}

	[Fact]
	public void The_match_lists_number_the_entries_from_the_players_place()
	{
		using var host = new Host("highscoreScene", true);
		for (int i = 1; i <= 12; i++)
		{
			// The hash is the lowercase MD5 of name, score and key joined, for example "P3", "30",
			// then the key.
			string hash = Highscore.CalculateMD5("P" + i + (i * 10) + "YOUR_SECRET_KEY").ToLower();
			Assert.Null(new WWW("http://highscores.example/scores/addscorelevel2.php?name=P" + i + "&score=" + (i * 10) + "&level=3&devicetype=1&hash=" + hash).error);
		}
		// An entry with a bad hash is refused and shows nowhere in the output.
		Assert.NotNull(new WWW("http://highscores.example/scores/addscorelevel2.php?name=P99&score=990&level=3&devicetype=1&hash=00").error);
		HighscoreBehaviour._nameToAdd = "P3";
		HighscoreBehaviour._scoreToAdd = "30";
		HighscoreBehaviour._levelTypeToAdd = Levels.LevelType.JUNGLE;
		HighscoreBehaviour._action = 2;
		// Reloading makes the scene read the statics set above, with action 2 adding P3 for the
		// Jungle level.
		Engine.Load("highscoreScene");
		host.Wait(0.5f);
		host.Send("Highscore", "OnAllTime");
		string[] places = Enumerable.Range(1, 10).Select(i => Host.Text("Place" + i) + Host.Text("Name" + i)).ToArray();
		// Scores 10 to 120 put P3 at place 10 of 12; the match list starts at place 5, so P3 sits
		// in row 6, and the rows after place 12 read "----".
		Assert.Equal(new[] { "5.P8", "6.P7", "7.P6", "8.P5", "9.P4", "10.P3", "11.P2", "12.P1", "----", "----" }, places);
		Assert.Equal(Color.yellow, Host.Get<SpriteText>("Name6").Color);
		// Device type 1 shows as "ios".
		Assert.Equal("ios", Host.Text("Device1"));
		host.Send("Highscore", "OnToggleBestMatch");
		Assert.Equal("1.P12", Host.Text("Place1") + Host.Text("Name1"));
		Assert.DoesNotContain("P99", host.Output);
		HighscoreBehaviour._action = 0;
		Engine.Load("highscoreScene");
		host.Wait(0.5f);
		host.Send("Highscore", "OnAllTime");
		// With action 0 the list starts at place 1 and P3's row is not highlighted.
		Assert.Equal(("1.P12", "10.P3", Color.white), (Host.Text("Place1") + Host.Text("Name1"), Host.Text("Place10") + Host.Text("Name10"), Host.Get<SpriteText>("Name10").Color));
		Assert.Null(Host.Find("BestMatchButton"));
	}

	[Fact]
	public void With_the_server_down_the_local_table_shows_by_level_and_an_online_list_says_loading_failed()
	{
		// With no server the proxy port refuses every request, so only the local table has
		// entries.
		using var host = new Host("mainMenuScene");
		(HighscoreBehaviour._action, HighscoreBehaviour._nameToAdd, HighscoreBehaviour._scoreToAdd, HighscoreBehaviour._levelTypeToAdd) = (2, "Gus", "70", Levels.LevelType.SUMMER);
		Engine.Load("highscoreScene");
		host.Wait(0.5f);
		host.Send("Highscore", "OnLocal");
		// The local table opens on the added entry's level, Summer.
		Assert.Equal(("1.", "Gus", "70", "---"), (Host.Text("Place1"), Host.Text("Name1"), Host.Text("Score1"), Host.Text("Name2")));
		host.Send("Highscore", "OnNextLevel");
		Assert.Equal(("X-Mas", "---"), (Host.Text("XmasText"), Host.Text("Name1")));
		host.Send("Highscore", "OnPrevLevel");
		host.Send("Highscore", "OnPrevLevel");
		Assert.NotNull(Host.Find("EasterText"));
		Assert.Null(Host.Find("SummerText"));
		host.Send("Highscore", "OnDaily");
		// A failed online list draws an error label and leaves the rows empty.
		Assert.Contains("label \"Error loading scores\"", string.Join("\n", Engine.Drawn));
		Assert.Equal("", Host.Text("Name1"));
	}

	/// <summary>
	/// Each line is link, image, title and text split by '|'; it is written before the Host so the
	/// ad request at scene start reads it.
	/// </summary>
	static void Ads(params string[] lines) { File.WriteAllLines(Host.AdsFile, lines); }

	[Fact]
	public void The_gui_ad_loads_with_the_devices_fields_lays_out_by_alignment_and_opens_its_link()
	{
		Ads("http://shop.example/garden|blank.png|Garden Shop|Everything for your garden");
		using var host = new Host("mainMenuScene", true);
		Assert.Contains("ad request ?appId=game&language=English&deviceModel=StandIn+Phone", host.Output);
		Assert.Contains("&screenWidth=480&screenHeight=320&platform=android", host.Output);
		host.Wait(0.5f);
		// On a 480 by 320 screen the 240-wide box is centred: (480 - 240) / 2 = 120.
		Assert.Contains("texture \"adBackground\" at (x:120, y:260, width:240, height:50)", Engine.Drawn);
		Assert.Contains("text \"Garden Shop\" at (x:170, y:263, width:190, height:20)", Engine.Drawn);
		Assert.Contains("button \"64x64\" at (x:123, y:263, width:44, height:44)", Engine.Drawn);
		// Screen y runs up, so y 40 is GUI y 280, inside the box's 260 to 310.
		host.Tap(new Vector3(300, 40, 0));
		Assert.Contains("OpenURL http://shop.example/garden", host.Output);
	}

	[Fact]
	public void The_3d_ad_puts_its_image_on_the_material_and_a_tap_opens_its_web_link_only()
	{
		Ads("https://games.example/puzzle|blank.png|Puzzle|Daily");
		using var host = new Host("mainMenuScene", true);
		GameObject ad = Host.Find("Ad3d");
		host.Wait(0.5f);
		Assert.Equal(64, ad.renderer.material.mainTexture.width);
		// A loaded ad turns its collider from trigger to solid so a tap can hit it.
		Assert.False(ad.collider.isTrigger);
		host.Tap("Ad3d");
		Assert.Contains("OpenURL https://games.example/puzzle", host.Output);
		Ads("ftp://games.example/puzzle|blank.png|Puzzle|Daily");
		Engine.Load("mainMenuScene");
		host.Wait(0.5f);
		host.Tap("Ad3d");
		Assert.DoesNotContain("OpenURL ftp", host.Output);
		// Only http and https links open; other schemes are logged as invalid.
		Assert.Contains("Warning: Invalid ad links got: ftp://games.example/puzzle", host.Output);
	}

	[Fact]
	public void An_answer_that_is_not_four_lines_loads_no_ad()
	{
		Ads("http://shop.example/garden|blank.png|Garden Shop");
		using var host = new Host("mainMenuScene", true);
		host.Wait(0.5f);
		// With three fields instead of four the answer is refused, once by each ad, so the warning
		// appears twice and nothing but labels is drawn.
		Assert.Equal(2, host.Output.Split("Warning: Invalid ad answer got").Length - 1);
		Assert.DoesNotContain(Engine.Drawn, d => !d.StartsWith("label"));
		Assert.True(Host.Find("Ad3d").collider.isTrigger);
	}
}
