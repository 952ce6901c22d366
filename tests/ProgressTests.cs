/*
 * Checks scene music, named sound effects, and how level and inventory survive scene loads and
 * relaunches, followed by the intro, story and image screens. Tests run a script through Game.Run
 * and then call Player, AudioController and Application.LoadLevel directly, with Host.Frame after
 * each load, before reading PlayerPrefs or the Host log.
 */
using UnityEngine;
using Xunit;

public class ProgressTests {
	[Fact]
	public void EachLoadPlaysItsSceneLoopBesideTheCameraAndEffectsPlayByName() {
		string output = Game.Run("wait 1\n");
		Assert.Contains("load menu\nplay menu theme (loop)\n", output);
		AudioController ac = Game.Find<AudioController>();
		// The audio controller must sit at x 516 after the menu load.
		Assert.Equal(516, ac.transform.position.x);
		Host.log.Clear();
		// Nine names are played but only eight lines are expected, so the unknown name must log
		// nothing.
		foreach (string s in new[] { "objOk", "doorOpen", "doorClosed", "guiOpen", "error", "codeOk", "laugh", "skid", "unknown" }) ac.playSound(s);
		Assert.Equal(new[] { "sound item picked", "sound door opens", "sound door closed", "sound gui opens", "sound error", "sound code ok", "sound laugh", "sound skid" }, Host.log);
	}

	[Fact]
	public void ItemsFromAReplayedLevelAreAppendedAndTheNextLaunchRestoresThem() {
		string file = System.IO.Path.GetTempFileName();
		string toMenu = "click 950 700\nframe 2\nclick 590 630\nframe 2\n";
		// The first run starts from Game.Office and the file, and the second passes null to
		// continue from it. Items from both runs, 5 and 9, must survive the relaunch with level
		// still 2.
		Game.Run(Game.Row(500) + Game.Tap(150, 300) + toMenu, Game.Office, file);
		Game.Run(Game.Row(500) + Game.Tap(300, 300) + toMenu, null, file);
		Assert.Equal("menu", Application.loadedLevelName);
		Game.Run("wait 1\n", null, file);
		Assert.Equal(new[] { 5, 9 }, Game.Find<Player>().inventory);
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void ALevelLoadStoresLevelAndInventoryEvenWhenEmptyButOptionsDoNot() {
		Game.Run("wait 1\n");
		Player pl = Game.Find<Player>();
		pl.addItemToInventory(7);
		// Loading first stores level 1 and the single item 7.
		Application.LoadLevel("first");
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, PlayerPrefs.GetInt("invPlayerLength"));
		Assert.Equal(7, PlayerPrefs.GetInt("objInInv_0"));
		pl.addItemToInventory(9);
		// resetAll must not store, so invPlayerLength stays 1 despite item 9, while the following
		// menu load writes both items.
		Application.LoadLevel("resetAll");
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("invPlayerLength"));
		Application.LoadLevel("menu");
		Host.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("invPlayerLength"));
		Assert.Equal(9, PlayerPrefs.GetInt("objInInv_1"));
		pl.deleteAllInventoryItems();
		// After clearing, loading second stores level 3 and a length of 0, so an empty inventory
		// is still written.
		Application.LoadLevel("second");
		Host.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("level"));
		Assert.Equal(0, PlayerPrefs.GetInt("invPlayerLength"));
	}
}

public class ScreensTests {
	/// <summary>
	/// Taps the intro row at (60, 45) and waits 2.5 s, long enough for the movie to hand over to
	/// story.
	/// </summary>
	static readonly string ToStory = "wait 1\n" + Game.Tap(60, 45) + "wait 2.5\n";

	[Fact]
	public void TheIntroMoviePlaysThenLoadsItsNextScene() {
		string output = Game.Run(ToStory);
		Assert.Contains("load intro\nplay intro theme (loop)\nmovie Intro.m4v\nload story\n", output);
	}

	[Fact]
	public void AnimationEventsSlideTheStoryLinesInAndOutAndEvent12LoadsFirst() {
		// The dumps must show the first line at x 0 and later at -1024. The second line must
		// appear partway in from the right, with x from 900 up to 1099, one frame after event 2,
		// and at 0 after 1.2 s.
		string output = Game.Run(ToStory + "send story OnAnimationEvent 0\nwait 1.2\nscreen\nsend story OnAnimationEvent 1\nwait 1.2\nscreen\n"
			+ "send story OnAnimationEvent 2\nframe\nscreen\nwait 1.2\nscreen\nsend story OnAnimationEvent 12\nframe\n");
		Assert.Contains("gui label [0 618 1024 125] \"Your name is Jack\"", output);
		Assert.Contains("gui label [-1024 618 1024 125] \"Your name is Jack\"", output);
		Assert.Matches("gui label \\[(9\\d\\d|10\\d\\d)[.\\d]* 618 1024 125\\] \"You're locked in the basement of your office\"", output);
		Assert.Contains("gui label [0 618 1024 125] \"You're locked in the basement of your office\"", output);
		Assert.EndsWith("load first\nplay cell theme (loop)\n", output);
	}

	[Fact]
	public void TheImageScreenShowsItsPictureAndItsButtonLoadsTheNextScene() {
		// With level 7 saved, row 200 reaches the end image, and its button at (950, 700) loads
		// the menu.
		string output = Game.Run(Game.Row(200) + "screen\nclick 950 700\nframe\n", "level\t7\n");
		Assert.Contains("gui texture [0 0 1024 768] the end\ngui button [886 630 128 128] back\n", output);
		Assert.EndsWith("load menu\nplay menu theme (loop)\n", output);
	}
}
