/*
 * Drives the camera behaviours through scripted sessions and direct Host calls: touch turning and
 * tilt in the office, the gyro and compass looks, pinch zoom, the second level's one-finger and
 * fixed views, and skybox changes. The first-level class plays that level's chain of steps, its
 * tutorial hints and its dark and lit poses. Game.Near compares rotations by their quaternion dot
 * product, so the same orientation written with other Euler angles still matches.
 */
using UnityEngine;
using Xunit;

// Looking around, the skybox changes, and the first and second levels.
public class LookTests {
	const string First = "level\t1\n", Second = "level\t4\n";

	static Camera View { get { return Camera.main; } }

	static void Touch(TouchPhase phase, float x, float y) {
		Host.Touch(phase, new Vector2(x, y), new Vector2(0, 0), Host.touchesGiven);
	}

	/// <summary>
	/// Two fingers on the middle row move by delta in opposite directions, so a positive delta
	/// spreads them apart; the field of view is read after one frame.
	/// </summary>
	static float Pinch(float left, float right, float delta) {
		Host.Touch(TouchPhase.Moved, new Vector2(left, 384), new Vector2(-delta, 0), 0);
		Host.Touch(TouchPhase.Moved, new Vector2(right, 384), new Vector2(delta, 0), 1);
		Host.Frame();
		return View.fieldOfView;
	}

	[Fact]
	public void TouchModeTiltsThePitchTurnsFromTheOuterFifthsAndDrawsTheArrows() {
		string output = Game.Run(Game.Row(500) + "accel -0.5 0 -1\nwait 3\nscreen\n", Game.Office + "mode_gyro\t0\n");
		Assert.Contains("camera (45.0, 0.0, 0.0)", output);
		Assert.Contains("gui texture [960 320 64 128] arrow right\ngui texture [0 320 64 128] arrow left\n", output);
		Touch(TouchPhase.Stationary, 512, 384);
		Host.Frame();
		// (512, 384) and (950, 50) leave the view alone, even though x 950 is past the right
		// fifth's edge at 819.2. (950, 384) turns the view by a yaw of 1.7109 degrees about its
		// own up axis, which the check multiplies back out.
		Touch(TouchPhase.Stationary, 950, 50);
		Host.Frame();
		Game.Near(new Vector3(45, 0, 0), View.transform.rotation);
		Touch(TouchPhase.Stationary, 950, 384);
		Host.Frame();
		Game.Near(new Vector3(45, 0, 0), View.transform.rotation * Quaternion.Euler(new Vector3(0, -1.7109f, 0)));
	}

	[Fact]
	public void TheGyroModesFollowTheSensorAndTheCompassSwitchesStopAndRestartIt() {
		Game.Run(Game.Row(500) + "gyro 10 20 0\nwait 2\n", Game.Office + "mode_gyro\t1\n");
		Game.Near(new Vector3(10, 20, 0), View.transform.rotation);
		// With no mode pref, switchToTouch holds the view at yaw 20 though the gyro moves to 60
		// and clears compass. switchToCompass then follows the 60.
		Game.Run(Game.Row(500) + "gyro 10 20 0\nwait 2\nsend MainCamera switchToTouch\ngyro 0 60 0\nwait 1\n", Game.Office);
		Game.Near(new Vector3(-190, 20, 90), View.transform.rotation);
		Assert.False(((bubbleController)View.GetComponent("bubbleController")).compass);
		Host.Send("MainCamera", "switchToCompass", null);
		Host.Wait(2);
		Game.Near(new Vector3(-180, 60, 90), View.transform.rotation);
	}

	[Fact]
	public void APinchZoomsWithinTheLimitsUnlessInteractionIsOff() {
		Game.Run(Game.Row(500), Game.Office);
		// Each pinch starts from the field of view the previous one left: 59, 69, 59, then 80, the
		// widest. A pinch while interaction is off leaves 80 unchanged.
		Assert.Equal(59, Pinch(400, 600, 10));
		Assert.Equal(69, Pinch(450, 550, -10), 3);
		Assert.Equal(59, Pinch(200, 800, 10));
		Assert.Equal(80, Pinch(500, 520, -10));
		Host.Send("MainCamera", "disableInteraction", null);
		Assert.Equal(80, Pinch(300, 700, 10));
		Host.Send("MainCamera", "enableInteraction", null);
		Assert.Equal(72, Pinch(450, 550, 10), 3);
		Assert.Equal(80, Pinch(490, 510, -10));
	}

	[Fact]
	public void OneFingerTurnsTheTouchViewWithTheRollKeptAtZero() {
		// Two frames with a finger at (900, 700) turn the yaw by about 3 and the pitch to 356.5 to
		// 357, with roll kept at 0. A second finger in the same frame stops the turn.
		Game.Run(Game.Row(300) + "touch stationary 900 700\nframe\ntouch stationary 900 700\nframe\n", Second);
		Vector3 e = View.transform.rotation.eulerAngles;
		Assert.InRange(e.y, 2.9f, 3.2f);
		Assert.InRange(e.x, 356.5f, 357);
		Assert.Equal(0, e.z, 3);
		Touch(TouchPhase.Stationary, 900, 700);
		Touch(TouchPhase.Stationary, 100, 100);
		Host.Frame();
		Assert.Equal(e.y, View.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void TheFixedViewTakesItsPitchFromTheTiltClampedWithItsYawFixed() {
		// The yaw stays 90 while the tilt sets the pitch: 30 and -30 at the two ends, and 18 for
		// the tilt between them.
		Game.Run(Game.Row(400) + "accel 0.2 0 -1\nwait 4\n", Second);
		Game.Near(new Vector3(30, 90, 0), View.transform.rotation);
		Host.Accelerate(new Vector3(-0.8f, 0, -1));
		Host.Wait(4);
		Game.Near(new Vector3(18, 90, 0), View.transform.rotation);
		Host.Accelerate(new Vector3(0, 0, 1));
		Host.Wait(4);
		Game.Near(new Vector3(-30, 90, 0), View.transform.rotation);
	}

	[Fact]
	public void ATouchedObjectMoves200ToTheRightOverHalfASecond() {
		// The crate tapped at (300, 300) has not reached x 500 after 0.25 seconds. After 0.55 it
		// sits exactly there, its half-second move over.
		string output = Game.Run(Game.Row(400) + "touch began 300 300\nframe\nwait 0.25\nscreen\nwait 0.3\nscreen\n", Second);
		Assert.DoesNotContain("object crate (500.0", output.Substring(0, output.LastIndexOf("scene ")));
		Assert.Contains("object crate (500.0, 300.0, 0.0)", Game.Last(output));
	}

	[Fact]
	public void ASkyboxChangesAtOnceOrZoomsInSwapsAndZoomsOut() {
		Game.Run(Game.Row(300), Second);
		MonoBehaviour target = (MonoBehaviour)View.GetComponent("bubbleTouch");
		bubble.changeSkybox(new Material("a"));
		Assert.Equal("a", RenderSettings.skybox.name);
		View.fieldOfView = 40;
		bubble.changeSkybox(new Material("b"), target, "none");
		Assert.Equal("b", RenderSettings.skybox.name);
		Assert.Equal(59, View.fieldOfView);
		bubble.changeSkybox(new Material("c"), target);
		// After the none effect swapped at once and reset the view to 59 from 40, the default
		// effect zooms in 5.9, a tenth of 59, per frame for ten frames down to 0. It swaps the
		// skybox on the next frame and ends the zoom-out at 64.9.
		for (int i = 1; i <= 10; i++) {
			Host.Frame();
			Assert.Equal(59 - 5.9f * i, View.fieldOfView, 3);
		}
		Assert.Equal("b", RenderSettings.skybox.name);
		Host.Frame();
		Assert.Equal("c", RenderSettings.skybox.name);
		Host.Wait(1);
		Assert.Equal(64.9f, View.fieldOfView, 3);
	}
}

public class FirstLevelTests {
	const string First = "level\t1\n";

	static string Drag(int moves) {
		string script = "touch began 400 300\nframe\n";
		for (int i = 0; i < moves; i++) script += "touch moved 400 300 0 -5\nframe\n";
		return script + "touch ended 400 300\nframe\n";
	}

	[Fact]
	public void ShakingFreesTheHandsThenTheRoomIsLitTheGrateFiledAndTagOneLeads() {
		// The life bar starts 896 wide, 100 points at 8.96 pixels each. After the shake,
		// maniLegate is gone and maniLight is dark. The later screens follow grata, lima dragged
		// to about y -10, and the sottoscala skybox once sbarra and passaggio are gone.
		string output = Game.Run(Game.Row(600) + "screen\naccel 1.2 0.9 0\nwait 2\naccel 0 0 -1\nwait 2.5\nscreen\n" + Game.Tap(900, 500) + Game.Tap(200, 120)
			+ "wait 2.5\n" + Drag(6) + "screen\n" + Drag(5) + "screen\n" + Game.Tap(750, 150) + "wait 2\n" + Game.Tap(900, 500) + "wait 2\nscreen\n", First);
		string[] screens = output.Split("scene first");
		Assert.Contains("gui label [64 676 896 28] \"\" blank background (0.5, 0, 0, 1)", screens[1]);
		Assert.Contains("object maniLegate", screens[1]);
		Assert.Contains("vibrate\n", screens[1]);
		Assert.DoesNotContain("object maniLegate", screens[2]);
		Assert.True(Host.Find("maniLight").GetComponent<Light>().intensity <= 0);
		Assert.Contains("object grata (", screens[3]);
		Assert.Contains("skybox cella illuminata", screens[4]);
		Assert.Contains("object lima (400.0, -10.1, 0.0)", screens[4]);
		Assert.Contains("object Guilima (0.0, 0.0, 0.0) \"grata distrutta\"", screens[4]);
		Assert.DoesNotContain("object grata (", screens[4]);
		Assert.Contains("skybox sottoscala\ncamera (0.0, 180.0, 270.0) fov 66", screens[5]);
		Assert.DoesNotContain("object sbarra (", screens[5]);
		Assert.DoesNotContain("object passaggio (", screens[5]);
	}

	[Fact]
	public void EachStepWaitsForTheOneBeforeAndTheDebugButtonsSwitchTheCompassLook() {
		// Steps taken before their turn leave passaggio, lima at (200, 120) and an empty Guilima.
		// The buttons at (160, 25) and (50, 25) start and stop the compass look, which keeps yaw
		// 50 after the attitude moves to 80.
		string output = Game.Run(Game.Row(600) + Game.Tap(750, 150) + Game.Tap(200, 120) + Drag(6) + "screen\n" + Game.Tap(900, 500) + Game.Tap(200, 120) + "wait 2.5\n"
			+ "touch began 400 300\nframe\ntouch ended 400 300\nframe\ntouch moved 400 300 0 -5\nframe\nscreen\n", First);
		string[] screens = output.Split("scene first");
		Assert.Contains("object passaggio (", screens[1]);
		Assert.Contains("object lima (200.0, 120.0, 0.0)\n", screens[1]);
		Assert.Contains("object Guilima (0.0, 0.0, 0.0) \"\"", screens[1]);
		Assert.Contains("object Guilima (0.0, 0.0, 0.0) \"LIMA\"", screens[2]);
		Assert.Contains("object lima (400.0, -10.0, 0.0)", screens[2]);
		Host.Attitude(new Vector3(0, 50, 0));
		Host.Click(new Vector2(160, 25));
		Host.Wait(2);
		Game.Near(new Vector3(-180, 50, 90), Camera.main.transform.rotation);
		Host.Click(new Vector2(50, 25));
		Host.Frame();
		Host.Attitude(new Vector3(0, 80, 0));
		Host.Wait(2);
		Game.Near(new Vector3(-180, 50, 90), Camera.main.transform.rotation);
	}

	[Fact]
	public void TheTutorialFadesInTheShakeTheBubbleAndTheInventoryHints() {
		// The shake hint is showing at 4.5 seconds and is half faded 0.5 s after a shake.
		// Destroying maniLegate brings the bubble hint within 1.5 s, gone 9 s later. Destroying
		// passaggio under the sottoscala skybox brings the inventory hint, which showInventary
		// clears.
		Game.Run(Game.Row(600) + "wait 4.5\n", First);
		Assert.Equal("texture [256 192 512 384] shake hint", Host.gui[Host.gui.Count - 1].ToString());
		Host.Accelerate(new Vector3(1.2f, 0.9f, 0));
		Host.Frame();
		Host.Accelerate(new Vector3(0, 0, -1));
		Host.Wait(0.5f);
		Assert.InRange(Host.gui[Host.gui.Count - 1].color.a, 0.3f, 0.7f);
		Host.Wait(1);
		Assert.DoesNotContain(Host.gui, call => call.image == "shake hint");
		Object.Destroy(Host.Find("maniLegate"));
		Host.Wait(1.5f);
		Assert.Equal("texture [256 192 512 384] bubble hint", Host.gui[Host.gui.Count - 1].ToString());
		Host.Wait(9);
		Assert.DoesNotContain(Host.gui, call => call.image == "bubble hint");
		Object.Destroy(Host.Find("passaggio"));
		RenderSettings.skybox = new Material("sottoscala");
		Host.Wait(1.5f);
		Assert.Equal("texture [0 0 1024 768] inventory hint", Host.gui[Host.gui.Count - 1].ToString());
		((GUIController)Object.FindObjectOfType(typeof(GUIController))).showInventary();
		Host.Frame();
		Assert.DoesNotContain(Host.gui, call => call.image == "inventory hint");
	}

	[Fact]
	public void TheBarsTakeTheirDarkPosesAtStartAndTheLitOnesWhenTheBehaviourIsDestroyed() {
		// In the dark, grata rests at x 380 rolled 20 degrees. Destroying the behaviour on
		// maniLegate moves it to x 400 with no rotation.
		Game.Run(Game.Row(600) + "frame 3\n", First);
		Transform grata = Host.Find("grata").transform;
		Assert.Equal(380, grata.position.x);
		Game.Near(new Vector3(0, 0, 20), grata.rotation);
		Object.Destroy(Host.Find("maniLegate").GetComponent<customBehaviorDarkToLight>());
		Host.Wait(0.1f);
		Assert.Equal(400, grata.position.x);
		Game.Near(new Vector3(0, 0, 0), grata.rotation);
	}
}
