/*
 * Exercises the launch, menu and options screens end to end. Each test hands Game.Run a script of
 * input commands (waits, taps, touches, clicks, frames, screen dumps), optionally with saved
 * preferences as tab-separated key and value lines. It then checks the returned log and the live
 * objects found afterwards. The options tests share a prefix script, and the interaction test
 * reuses a temp file so a second launch reads what the first stored.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void LaunchKeepsTheControllersAndReadsTheSavedGameBack() {
		// The saved text sets level 2, mode_gyro 0 and a two-item inventory of 5 and 9, and the
		// launch must load loader then menu and restore all of them.
		string output = Game.Run("wait 1\n", "level\t2\nmode_gyro\t0\ninvPlayerLength\t2\nobjInInv_0\t5\nobjInInv_1\t9\n");
		Assert.StartsWith("load loader\nload menu\n", output);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(new[] { 5, 9 }, Game.Find<Player>().inventory);
		globalController gl = Game.Find<globalController>();
		Assert.Equal(2, gl.getLastLevel());
		Assert.True(gl.getPreferTouch() && !gl.getGyro() && !gl.getGyroReverse());
		Assert.True(Game.Find<GUIController>() && Game.Find<AudioController>());
		// Both counts must be 13, so the item database and the PickableItemInventory objects in
		// the scene match in size.
		Assert.Equal(13, gl.getItemsDatabase().items.Length);
		Assert.Equal(13, UnityEngine.Object.FindObjectsOfType(typeof(PickableItemInventory)).Length);
	}

	[Fact]
	public void TheMenuUnlocksRowsUpToTheLastLevelAndATapLoadsTheRowAfterTheWaitImage() {
		// With level 1 saved the first row appears but the office row does not, and the tap at
		// (512, 600) ends in load first. The two screen dumps around the 1.9 second wait both show
		// the wait texture, and the load must come after the last menu scene dump.
		string output = Game.Run("wait 1\n" + Game.Tap(512, 600) + "screen\nwait 1.9\nscreen\nframe 3\n", "level\t1\n");
		Assert.Contains("object row first", output);
		Assert.DoesNotContain("object row office", output);
		Assert.Contains("gui texture [384 320 256 128] wait", output);
		// Splitting gives one more piece than there are matches, so Length - 1 counts exactly two
		// appearances.
		Assert.Equal(2, output.Split("gui texture [384 320 256 128] wait").Length - 1);
		Assert.True(output.IndexOf("load first") > output.LastIndexOf("scene menu"));
	}

	[Fact]
	public void ADraggableRowFollowsTheFingerInsideItsBoundsAndALongPressLoadsNothing() {
		// The finger starts on the intro row at (60, 45), reports deltas (20, 10) then (100, 0),
		// and is held past 0.6 s before release. The row must end at (80, 55), the last touch
		// position rather than a sum of deltas, and neither a load nor a wait image may follow.
		string output = Game.Run("wait 1\ntouch began 60 45\nframe\ntouch moved 60 45 20 10\nframe\ntouch moved 80 55 100 0\nframe\nwait 0.6\ntouch ended 80 55\nframe\nwait 3\nscreen\n");
		Assert.Contains("object row intro (80.0, 55.0, 0.0)", output);
		Assert.DoesNotContain("load intro", output);
		Assert.DoesNotContain(" wait", output);
	}
}

public class OptionsTests {
	/// <summary>
	/// Waits for the menu, taps near (900, 700) and waits 2.5 s; every options test below starts
	/// its clicks from this point.
	/// </summary>
	static readonly string ToOptions = "wait 1\n" + Game.Tap(900, 700) + "wait 2.5\n";

	[Fact]
	public void ASwipeRightNearTheTopLeftGrantsTheItemsAndStoresLevel8() {
		// A move at (100, 500) with delta (10, 0) must log cheat2, grant exactly these ten items
		// and store level 8.
		string output = Game.Run("wait 1\ntouch moved 100 500 10 0\nframe\n");
		Assert.Contains("log cheat2", output);
		Assert.Equal(new[] { 12, 24, 27, 31, 34, 38, 49, 53, 57, 58 }, Game.Find<Player>().inventory);
		Assert.Equal(8, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void ASwipeLeftOrAwayFromTheCornerGrantsNothing() {
		// Three near misses, a leftward delta, x moved to 200 and y moved to 300, must leave the
		// inventory empty and level 0.
		Game.Run("wait 1\ntouch moved 100 500 -10 0\nframe\ntouch moved 200 500 10 0\nframe\ntouch moved 100 300 10 0\nframe\n");
		Assert.Empty(Game.Find<Player>().inventory);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
	}

	[Fact]
	public void YesClearsTheSavedGameAndTheInventoryAndGoesToTheMenu() {
		// Starting from level 3, gyro mode and one item, the click at (300, 600) must reload
		// through resetAll to the menu and log level 0.
		string output = Game.Run(ToOptions + "click 300 600\nframe 2\n", "level\t3\nmode_gyro\t1\ninvPlayerLength\t1\nobjInInv_0\t5\n");
		Assert.EndsWith("load resetAll\nplay menu theme (loop)\nload menu\nplay menu theme (loop)\nlog level:0\n", output);
		Assert.Empty(Game.Find<Player>().inventory);
		Assert.False(PlayerPrefs.HasKey("invPlayerLength") || PlayerPrefs.HasKey("mode_gyro"));
	}

	[Fact]
	public void NoAndBackGoToTheMenuKeepingTheGame() {
		// Leaves options once by (600, 600) and once by (950, 700); with the launch's own menu
		// load that makes three menu loads, each still logging level 3.
		string output = Game.Run(ToOptions + "click 600 600\nframe 2\n" + Game.Tap(900, 700) + "wait 2.5\nclick 950 700\nframe 2\n", "level\t3\n");
		Assert.Equal(3, output.Split("load menu").Length - 1);
		Assert.Equal(3, output.Split("log level:3").Length - 1);
	}

	[Fact]
	public void TheMusicButtonStopsTheMusicUntilItIsTurnedOnAgain() {
		// After music is turned off, returning and reopening options must not play it: the text
		// before the last resetAll dump ends right at its load line, and only the final click
		// plays the theme again.
		string output = Game.Run(ToOptions + "click 400 250\nframe\nscreen\nclick 950 700\nframe 2\n" + Game.Tap(900, 700) + "wait 2.5\nscreen\nclick 400 250\nframe\n");
		Assert.Contains("stop menu theme\n", output);
		Assert.Contains("gui button [349 192 153 153] music off", output);
		Assert.EndsWith("load resetAll\n", output.Substring(0, output.LastIndexOf("scene resetAll")));
		Assert.EndsWith("play menu theme (loop)\n", output);
	}

	[Fact]
	public void TheInteractionButtonCyclesTouchGyroAndReversedGyroAndTheNextLaunchReadsIt() {
		// The final Run passes null saved text with the same file, so it launches from what this
		// run stored.
		string file = System.IO.Path.GetTempFileName();
		Game.Run(ToOptions + "click 550 250\nframe\n", "", file);
		Assert.Equal(0, PlayerPrefs.GetInt("mode_gyro"));
		globalController gl = Game.Find<globalController>();
		Assert.True(gl.getPreferTouch() && !gl.getGyro() && !gl.getGyroReverse());
		Host.Click(new Vector2(550, 250));
		Host.Frame();
		Assert.True(!gl.getPreferTouch() && gl.getGyro() && !gl.getGyroReverse());
		Assert.Equal(1, PlayerPrefs.GetInt("mode_gyro"));
		Host.Click(new Vector2(550, 250));
		Host.Frame();
		Assert.True(!gl.getPreferTouch() && !gl.getGyro() && gl.getGyroReverse());
		Assert.Equal(2, PlayerPrefs.GetInt("mode_gyro"));
		// The third click wraps the mode back to touch, which the relaunch must read.
		Host.Click(new Vector2(550, 250));
		Host.Frame();
		Game.Run("wait 1\n", null, file);
		Assert.True(Game.Find<globalController>().getPreferTouch());
	}
}
