using System;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void LaunchKeepsTheControllersAndReadsTheSavedGameBack() {
		string output = Game.Run("wait 1\n", "level\t2\nmode_gyro\t0\ninvPlayerLength\t2\nobjInInv_0\t5\nobjInInv_1\t9\n");
		Assert.StartsWith("load loader\nload menu\n", output);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(new[] { 5, 9 }, Game.Find<Player>().inventory);
		globalController gl = Game.Find<globalController>();
		Assert.Equal(2, gl.getLastLevel());
		Assert.True(gl.getPreferTouch() && !gl.getGyro() && !gl.getGyroReverse());
		Assert.True(Game.Find<GUIController>() && Game.Find<AudioController>());
		Assert.Equal(13, gl.getItemsDatabase().items.Length);
		Assert.Equal(13, UnityEngine.Object.FindObjectsOfType(typeof(PickableItemInventory)).Length);
	}

	[Fact]
	public void TheMenuUnlocksRowsUpToTheLastLevelAndATapLoadsTheRowAfterTheWaitImage() {
		string output = Game.Run("wait 1\n" + Game.Tap(512, 600) + "screen\nwait 1.9\nscreen\nframe 3\n", "level\t1\n");
		Assert.Contains("object row first", output);
		Assert.DoesNotContain("object row office", output);
		Assert.Contains("gui texture [384 320 256 128] wait", output);
		Assert.Equal(2, output.Split("gui texture [384 320 256 128] wait").Length - 1);
		Assert.True(output.IndexOf("load first") > output.LastIndexOf("scene menu"));
	}

	[Fact]
	public void ADraggableRowFollowsTheFingerInsideItsBoundsAndALongPressLoadsNothing() {
		string output = Game.Run("wait 1\ntouch began 60 45\nframe\ntouch moved 60 45 20 10\nframe\ntouch moved 80 55 100 0\nframe\nwait 0.6\ntouch ended 80 55\nframe\nwait 3\nscreen\n");
		Assert.Contains("object row intro (80.0, 55.0, 0.0)", output);
		Assert.DoesNotContain("load intro", output);
		Assert.DoesNotContain(" wait", output);
	}
}
