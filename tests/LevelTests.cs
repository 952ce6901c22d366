/*
 * Plays scripted sessions in the office level, entered from the menu row at y 500 with the level 2
 * prefs, and checks what the game prints and the state it leaves behind. Most facts run a script
 * through Game.Run, then drive the engine further by hand with Host calls and read the results
 * back through Game.Find and Host.gui. Prefs strings set the starting inventory and gyro mode, and
 * the fixed click points depend on the on-screen layout. The second class checks the player's
 * inventory list and the items database directly.
 */
using UnityEngine;
using Xunit;

// The office level: items, inventory, keypad, doors, interactive objects, map and labels.
public class LevelTests {
	/// <summary>
	/// Three held items in slots 0 to 2: item 5 is drawn as the key thumbnail at x 56, item 7 is in
	/// the middle slot, and item 9 is the photo at x 508.
	/// </summary>
	const string Holding = "invPlayerLength\t3\nobjInInv_0\t5\nobjInInv_1\t7\nobjInInv_2\t9\n";
	const string OpenInventory = "click 950 700\nframe 2\n";
	/// <summary>
	/// Slots step 226 pixels across, (508 - 56) / 2, so x 100 falls in the first slot (56 to 226)
	/// and x 330 in the second (282 to 452). That picks item 5 here and item 7 in UseScrewdriver.
	/// </summary>
	const string UseKey = OpenInventory + "click 100 100\nframe\n";
	const string UseScrewdriver = OpenInventory + "click 330 100\nframe\n";

	static string Office(string script, string prefs = "") {
		return Game.Run(Game.Row(500) + script, Game.Office + prefs);
	}

	static GUIController Gui { get { return Game.Find<GUIController>(); } }

	/// <summary>
	/// Lays digits 1 to 9 on a 3-by-3 grid of clicks starting at (300, 420), 170 apart across and
	/// 102 down; digit 5, for example, is column 1, row 1, clicked at (470, 522).
	/// </summary>
	static string Keys(params int[] keys) {
		string script = string.Empty;
		foreach (int k in keys) script += "click " + (300 + 170 * ((k - 1) % 3)) + " " + (420 + 102 * ((k - 1) / 3)) + "\nframe\n";
		return script;
	}

	[Fact]
	public void TappingAnItemAddsItPlaysObjOkShowsItsHintAndRemovesIt() {
		// Item 9 is already held from the prefs. Tapping the key at (150, 300) adds item 5, and
		// the list comes back sorted as [5, 9].
		string output = Office(Game.Tap(150, 300) + "wait 0.5\nscreen\n", "invPlayerLength\t1\nobjInInv_0\t9\n");
		Assert.Contains("sound item picked\n", output);
		Assert.Equal(new[] { 5, 9 }, Game.Find<Player>().inventory);
		Assert.Contains("\"A key: it may open a door\"", Game.Last(output));
		Assert.DoesNotContain("object key (", Game.Last(output));
		Assert.DoesNotContain("object photo (", output);
	}

	[Fact]
	public void TheInventoryPausesAndPutsAUsableItemInUseOrShowsAnotherLarge() {
		string output = Office(OpenInventory + "screen\n", Holding);
		// Opening the inventory sets state 1 and stops time, with timeScale 0; putting an item in
		// use later sets timeScale back to 1.
		Assert.Equal(1, Gui.activElement);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("gui button [56 56 170 153] key thumbnail", output);
		Assert.Contains("gui button [508 56 170 153] photo thumbnail", output);
		// (550, 100) lies on the photo thumbnail, which gives state 7 and, one frame later, the
		// photo drawn large with a back icon. After (900, 650) leaves that view, (100, 100) puts
		// the key into use, which is state 3.
		Host.Click(new Vector2(550, 100));
		Host.Frame();
		Assert.Equal(7, Gui.activElement);
		Host.Frame();
		Assert.Equal("photo", Host.gui[1].image);
		Assert.Equal("back icon", Host.gui[2].image);
		Host.Click(new Vector2(900, 650));
		Host.Frame();
		Host.Click(new Vector2(100, 100));
		Host.Frame();
		Host.Frame();
		Assert.Equal(3, Gui.activElement);
		Assert.Equal(5, Game.Find<Player>().objectInUse);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("texture [256 256 512 512] key", Host.gui[0].ToString());
	}

	[Fact]
	public void TheInventoryBackClearsTheItemInUseAndMenuGoesToTheMenu() {
		// With the key in use, (800, 650) in the reopened inventory clears it and returns to state
		// -1. (590, 630) instead loads the menu with its looping theme, and both restore full
		// time.
		Office(UseKey + OpenInventory + "click 800 650\nframe\n", Holding);
		Assert.Equal(-1, Game.Find<Player>().objectInUse);
		Assert.Equal(-1, Gui.activElement);
		Assert.Equal(1, Time.timeScale);
		string output = Office(UseKey + OpenInventory + "click 590 630\nframe\n", Holding);
		Assert.EndsWith("load menu\nplay menu theme (loop)\n", output);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SetTextureShowsTheItemInUse() {
		Office("frame\n", Holding);
		// The item in use is set directly, and the setTexture message then draws the photo as the
		// first texture.
		Game.Find<Player>().setObjectInUse(9);
		Host.Send("LevelController", "setTexture", null);
		Host.Frame();
		Assert.Equal(3, Gui.activElement);
		Assert.Equal("photo", Host.gui[0].image);
	}

	[Fact]
	public void PutAnObjInUseFindsAnItemPastTheInventoryLength() {
		Office("frame\n", "invPlayerLength\t1\nobjInInv_0\t58\n");
		Gui.putAnObjInUse(58);
		Assert.Equal(3, Gui.activElement);
		Gui.putAnObjInUse(-1);
		Assert.Equal(-1, Gui.activElement);
	}

	[Fact]
	public void TheKeypadShowsAsterisksAndChecksTheCodeAtTheFourthDigit() {
		// Digits 1 and 2 show as two asterisks. The entry 1, 2, 3, 5 fails at its fourth digit
		// with the error sound, and after the 4-second wait a fresh entry of 1, 2, 3, 4 unlocks
		// the keypad.
		string output = Office(Game.Tap(850, 400) + Keys(1, 2) + "screen\n" + Keys(3, 5) + "screen\nwait 4\n" + Game.Tap(850, 400) + Keys(1, 2, 3, 4) + "wait 0.5\nscreen\n");
		Assert.Contains("gui label [384 152 256 152] \"**\"", output);
		Assert.Contains("sound error\n", output);
		Assert.Contains("\"Not so lucky\"", output);
		Assert.Contains("sound code ok\n", output);
		Assert.Contains("\"The code seams the right one\"", Game.Last(output));
		Assert.True(Game.Find<SecurityKeyboard>().isUnlocked());
	}

	[Fact]
	public void TheKeypadChecksTheExactCodeAndStaysUnlocked() {
		Office("frame\n");
		SecurityKeyboard keypad = Game.Find<SecurityKeyboard>();
		// Only exactly 1234 matches, so longer or shorter strings fail. Once it has matched, a
		// wrong code returns false but leaves the keypad unlocked.
		Assert.False(keypad.checkCode("12345") || keypad.checkCode("123") || keypad.isUnlocked());
		Assert.True(keypad.checkCode("1234"));
		Assert.False(keypad.checkCode("9999"));
		Assert.True(keypad.isUnlocked());
	}

	[Fact]
	public void LockedDoorsShowTheirSuggestionAndTheItemDoorPlaysDoorClosed() {
		// (150, 500) is the door that needs an item and (700, 400) is the keypad door. Only the
		// first plays door closed, and neither leaves the office or its ufficio skybox.
		string output = Office(Game.Tap(150, 500) + "wait 0.5\nscreen\nwait 3\n" + Game.Tap(700, 400) + "wait 0.5\nscreen\n", Holding);
		Assert.Contains("sound door closed\n", output);
		Assert.Equal(1, output.Split("sound door closed").Length - 1);
		Assert.Contains("\"It is locked\"", output);
		Assert.Contains("\"The door needs a code\"", Game.Last(output));
		Assert.Equal("office", Application.loadedLevelName);
		Assert.Equal("ufficio", RenderSettings.skybox.name);
	}

	[Fact]
	public void AnUnlockedDoorAnimatesThenLoadsTheNextLevel() {
		Office("frame\n");
		Game.Find<SecurityKeyboard>().checkCode("1234");
		// After the log is cleared, it holds only what the tap on the unlocked keypad door adds:
		// the opening sound, then the door's animation. The level switch lands between 1.4 and 1.6
		// seconds later.
		Host.log.Clear();
		Host.Touch(TouchPhase.Began, new Vector2(700, 400), new Vector2(0, 0), 0);
		Host.Wait(1.4f);
		Assert.Equal(new[] { "sound door opens", "animation doorKeypad animazionePorta" }, Host.log);
		Host.Wait(0.2f);
		Assert.Equal("second", Application.loadedLevelName);
	}

	[Fact]
	public void TheItemInUseOpensTheSkyboxDoorAndSwitchesTheRoom() {
		string output = Office(UseKey + Game.Tap(150, 500) + "screen\n", Holding);
		Assert.Equal("archivio", RenderSettings.skybox.name);
		string room = Game.Last(output);
		Assert.Contains("object doorEnd (", room);
		Assert.Contains("object doorNote (", room);
		foreach (string gone in new[] { "doorArchive", "doorKeypad", "keypad", "key", "drawer", "lamp" }) Assert.DoesNotContain("object " + gone + " (", room);
	}

	[Fact]
	public void TheEndLevelDoorShowsItsImageAndItsButtonLoadsTheNextLevel() {
		// In archivio, (300, 500) is the end door. Its full-screen image comes with a next button
		// at [924 668 100 100], and (970, 710) inside that button loads the end scene.
		string output = Office(UseKey + Game.Tap(150, 500) + Game.Tap(300, 500) + "screen\nclick 970 710\nframe\n", Holding);
		Assert.Contains("gui texture [0 0 1024 768] office end\ngui button [924 668 100 100] next\n", output);
		Assert.EndsWith("load end\nplay menu theme (loop)\n", output);
	}

	[Fact]
	public void TheShowImageDoorShowsItsImageOnceOnTheSameLevel() {
		string file = System.IO.Path.GetTempFileName();
		string script = Game.Row(500) + UseKey + Game.Tap(150, 500) + Game.Tap(600, 500) + "screen\nclick 970 710\nframe\n";
		string output = Game.Run(script, Game.Office + Holding, file);
		Assert.Contains("sound laugh\n", output);
		Assert.Contains("gui texture [0 0 1024 768] note\ngui button [924 668 100 100] next\n", output);
		Assert.Equal(-1, Gui.activElement);
		Assert.Equal("ripostiglio", RenderSettings.skybox.name);
		// Null prefs leave the file as the first run left it. The second run therefore plays the
		// same script on that state, the note image does not show again, and the room still ends
		// as ripostiglio.
		output = Game.Run(script, null, file);
		Assert.DoesNotContain("note", output);
		Assert.Equal("ripostiglio", RenderSettings.skybox.name);
	}

	[Fact]
	public void ADoorFillsItsListWithTheRoomAndChecksAKeypadBeforeAnItem() {
		Office(UseKey, Holding);
		Door door = Host.Find("doorKeypad").GetComponent<Door>();
		Assert.Equal(new[] { "doorKeypad", "doorArchive", "key", "photo", "keypad", "drawer", "safe", "painting", "vent", "lamp" }, System.Array.ConvertAll(door.objToDisactivate, go => go.name));
		// A list set by hand survives the object being turned off and on, rather than being filled
		// again from the room.
		door.objToDisactivate = new[] { Host.Find("lamp") };
		door.gameObject.active = false;
		door.gameObject.active = true;
		Assert.Single(door.objToDisactivate);
		// Key 5 is in use and is the needed item, yet goNext stays in the office while the keypad
		// is locked. Once the code is entered, a need for item 7, which is not in use, no longer
		// holds it back. With animateThis false, the load lands on the next frame.
		door.kNeedToUnlock = new[] { 5 };
		door.animateThis = false;
		door.goNext();
		Host.Frame();
		Assert.Equal("office", Application.loadedLevelName);
		door.kNeedToUnlock = new[] { 7 };
		Game.Find<SecurityKeyboard>().checkCode("1234");
		door.goNext();
		Host.Frame();
		Assert.Equal("second", Application.loadedLevelName);
	}

	[Fact]
	public void LevelTouchesAreTakenOnBeganOnlyAndNotOverTheInventoryKeypadImagesOrMap() {
		Office("frame\n");
		// A began touch over the key at (150, 300) is ignored in states 1 and 4 to 8, and so is a
		// stationary touch in state 2. Only the final began touch adds item 5.
		foreach (int state in new[] { 1, 4, 5, 6, 7, 8 }) {
			Gui.activElement = state;
			Host.Touch(TouchPhase.Began, new Vector2(150, 300), new Vector2(0, 0), 0);
			Host.Frame();
		}
		Gui.activElement = 2;
		Host.Touch(TouchPhase.Stationary, new Vector2(150, 300), new Vector2(0, 0), 0);
		Host.Frame();
		Assert.Empty(Game.Find<Player>().inventory);
		Host.Touch(TouchPhase.Began, new Vector2(150, 300), new Vector2(0, 0), 0);
		Host.Frame();
		Assert.Equal(new[] { 5 }, Game.Find<Player>().inventory);
	}

	[Fact]
	public void TappingCountsDownToCompletionWhichSwitchesObjectsShowsTheLabelAndRemovesTheObject() {
		// The first tap on the drawer at (450, 150) leaves it in place. The second tap swaps in
		// the screwdriver and starts the label on the bottom band at y 618, whose x is still
		// sliding.
		string output = Office(Game.Tap(450, 150) + "screen\n" + Game.Tap(450, 150) + "wait 0.5\nscreen\n");
		string before = output.Substring(0, output.LastIndexOf("scene ")), after = Game.Last(output);
		Assert.Contains("object drawer (", before);
		Assert.DoesNotContain("object screwdriver (", before);
		Assert.DoesNotContain("object drawer (", after);
		Assert.Contains("object screwdriver (", after);
		Assert.Matches("gui label \\[[\\d.]+ 618 1024 125\\] \"The drawer is open\"", after);
		Assert.Equal(-1, Gui.activElement);
	}

	[Fact]
	public void OnlyTheActionThatReachesMinusOneCompletesAndAnAnimatedObjectPlaysItsFirstAnimation() {
		Office("frame\n");
		ObjInteractive drawer = Host.Find("drawer").GetComponent<ObjInteractive>();
		drawer.gameObject.AddComponent<Animation>();
		drawer.anims = new[] { "open", "close" };
		Host.log.Clear();
		// Four calls within one frame log a single animation, the first name in anims. After that
		// frame the drawer is still there and the screwdriver not yet shown.
		for (int i = 0; i < 4; i++) drawer.action();
		Host.Frame();
		Assert.Equal(new[] { "animation drawer open" }, Host.log);
		Assert.True(drawer);
		Assert.False(Host.Find("screwdriver"));
	}

	[Fact]
	public void ShakingDrainsTheLifeBarUntilTheObjectCompletesAndTheCompassLookComesBack() {
		// A gyro yaw of 80 gives the shaking view the fixed camera (0, 180, 270), and the compass
		// look that returns afterwards has yaw 180 + 80 = 260. The bar draws 8.96 pixels per life
		// point (672 at life 75), so 44.8 is 5 points and, after one shake, 26.9 is 3.
		string output = Office("wait 1\n" + Game.Tap(600, 150) + "gyro 0 80 0\nframe 10\nscreen\naccel 1.2 0.9 0\nframe\nscreen\nframe 2\naccel 0 0 -1\nframe 60\nscreen\n");
		string[] screens = output.Split("scene office");
		Assert.Contains("camera (0.0, 180.0, 270.0)", screens[1]);
		Assert.Contains("gui label [64 676 44.8 28] \"\" blank", screens[1]);
		Assert.Contains("\"Shake it!\"", screens[1]);
		Assert.Contains("gui label [64 676 26.9 28] \"\" blank", screens[2]);
		Assert.Equal(3, output.Split("vibrate").Length - 1);
		Assert.DoesNotContain("object safe (", screens[3]);
		Assert.Contains("camera (0.0, 260.0, 270.0)", screens[3]);
	}

	[Fact]
	public void SuggestionsComeFromSuggObjectsAndAMissingItemAndTheNeededItemLetsATapAct() {
		// The painting at (750, 250) answers with its own suggestion, and the vent at (900, 150)
		// with the missing-item one. With item 7 in use, the next tap removes the vent and leaves
		// no item in use.
		string output = Office(Game.Tap(750, 250) + "wait 0.5\nscreen\nwait 3\n" + Game.Tap(900, 150) + "wait 0.5\nscreen\nwait 3\n" + UseScrewdriver + Game.Tap(900, 150) + "screen\n", Holding);
		string[] screens = output.Split("scene office");
		Assert.Contains("\"Nothing behind the painting\"", screens[1]);
		Assert.Contains("\"The screws are too tight\"", screens[2]);
		Assert.DoesNotContain("object vent (", screens[3]);
		Assert.Equal(-1, Game.Find<Player>().objectInUse);
	}

	[Fact]
	public void TheCompassOpensTheMapOfTheLevelWithTheAnimatedPointerAndBackClosesIt() {
		// (30, 740) opens the map with the pointer at [326.4 352], whose frame steps from 1 to 2
		// within 0.2 seconds. (980, 720) closes the map back to state -1.
		string output = Office("click 30 740\nframe 2\nscreen\nwait 0.2\nscreen\nclick 980 720\nframe\n");
		Assert.Contains("gui texture [128 0 768 768] map office\ngui texture [326.4 352 64 64] pointer 1\n", output);
		Assert.Contains("gui texture [326.4 352 64 64] pointer 2\n", output);
		Assert.Equal(-1, Gui.activElement);
	}

	[Fact]
	public void TheCompassTurnsWithTheDeviceYawInTheGyroModesOnly() {
		// Modes 1 and 2 print the compass turned by minus the yaw, -30 for a yaw of 30, while mode
		// 0 draws it as a plain button.
		Assert.Contains("compass rotated -30\n", Office("gyro 0 30 0\nframe\nscreen\n", "mode_gyro\t1\n"));
		Assert.Contains("compass rotated -30\n", Office("gyro 0 30 0\nframe\nscreen\n", "mode_gyro\t2\n"));
		Assert.Contains("gui button [-32 704 128 128] compass\n", Office("gyro 0 30 0\nframe\nscreen\n", "mode_gyro\t0\n"));
	}

	[Fact]
	public void ALabelSlidesInFromItsPrefsSideStaysSlidesOutAndShowsOneAtATime() {
		Office("frame\n");
		// Pref 0 enters from the left on the top band (y 25) and 1 from the right; 2 and 3 do the
		// same on the bottom band (y 618). The second label started in the same frame doesn't
		// replace the first. By 0.9 s the label is near x 0, by 1.2 s it is leaving toward the
		// side opposite its entry, and by 1.8 s it is gone.
		string[] enter = { "-1024 25", "1024 25", "-1024 618", "1024 618" };
		for (int pref = 0; pref < 4; pref++) {
			Gui.StartCoroutine(Gui.setTextOfLabelForSeconds("hint", 1, pref));
			Gui.StartCoroutine(Gui.setTextOfLabelForSeconds("other", 1, pref));
			Host.Frame();
			Assert.Contains("label [" + enter[pref] + " 1024 125] \"hint\"", Host.gui[0].ToString());
			Host.Wait(0.9f);
			Assert.InRange(Host.gui[0].rect.x, -1, 1);
			Host.Wait(0.3f);
			Assert.Equal(-System.Math.Sign(Host.gui[0].rect.x), System.Math.Sign(float.Parse(enter[pref].Split(' ')[0])));
			Host.Wait(0.6f);
			Assert.Equal("button", Host.gui[0].kind);
			Host.Wait(1);
		}
	}

	[Fact]
	public void TheWaitImageShowsForItsSecondsAndTheLifeBarFollowsTheLife() {
		Office("frame\n");
		// With no argument the wait image lasts about 2 seconds: it is still drawn at 1.9 and gone
		// by 2.1. An argument of 0.5 ends it by 0.6.
		Gui.showWaitImageForSeconds();
		Host.Wait(1.9f);
		Assert.Equal("texture [384 320 256 128] wait", Host.gui[0].ToString());
		Host.Wait(0.2f);
		Assert.Equal(-1, Gui.activElement);
		Gui.showWaitImageForSeconds(0.5f);
		Host.Wait(0.6f);
		Assert.Equal(-1, Gui.activElement);
		ObjInteractive safe = Host.Find("safe").GetComponent<ObjInteractive>();
		// Life 75 draws a bar 672 wide, at 8.96 per point, and life 0 draws nothing.
		safe.life = 75;
		Gui.showLifeBarForSeconds(safe, 1);
		Host.Frame();
		Assert.Equal("label [64 676 672 28] \"\" blank background (0.5, 0.25, 0, 1)", Host.gui[0].ToString());
		safe.life = 0;
		Host.Frame();
		Assert.Empty(Host.gui);
		Host.Wait(1);
		Assert.Equal(-1, Gui.activElement);
	}

	[Fact]
	public void TheLevelComesFromTheSkyboxNameInTheStatesList() {
		Office("frame\n");
		globalController gl = Game.Find<globalController>();
		// Each skybox name gives a state and a level. An unknown name gives (10, 3) here, the same
		// as the entry before it, and no skybox gives level 0 with state -1.
		foreach (string[] c in new[] { new[] { "scala", "4", "0" }, new[] { "ufficio", "5", "1" }, new[] { "seconda", "9", "2" }, new[] { "terrazza", "10", "3" }, new[] { "nowhere", "10", "3" } }) {
			RenderSettings.skybox = new Material(c[0]);
			Assert.Equal(int.Parse(c[2]), gl.getLevel());
			Assert.Equal(int.Parse(c[1]), gl.state);
		}
		RenderSettings.skybox = null;
		Assert.Equal(0, gl.getLevel());
		Assert.Equal(-1, gl.state);
	}
}

public class InventoryRulesTests {
	[Fact]
	public void ThePlayerAddsSortedWithoutDuplicatesRemovesDeletesAndHoldsTheItemInUse() {
		Game.Run("frame\n");
		Player pl = Game.Find<Player>();
		// Adding 7, 2, 5 and 7 again keeps one 7 and sorts to [2, 5, 7]. Removing 3, which is
		// absent, changes nothing.
		foreach (int id in new[] { 7, 2, 5, 7 }) pl.addItemToInventory(id);
		Assert.Equal(new[] { 2, 5, 7 }, pl.inventory);
		pl.removeItemFromInventory(3);
		Assert.Equal(new[] { 2, 5, 7 }, pl.inventory);
		pl.removeItemFromInventory(5);
		Assert.Equal(new[] { 2, 7 }, pl.inventory);
		pl.setObjectInUse(7);
		Assert.Equal(7, pl.anyObjectInUse());
		pl.setObjectInUse(-1);
		Assert.Equal(-1, pl.anyObjectInUse());
		pl.deleteAllInventoryItems();
		Assert.Empty(pl.inventory);
	}

	[Fact]
	public void TheItemsDatabaseFindsAnItemByIdTheLastMatchWinning() {
		Game.Run("frame\n");
		ItemsDatabase db = Game.Find<globalController>().getItemsDatabase();
		Assert.Equal("photo", db.getItem(9).appeareance.name);
		Assert.Null(db.getItem(1));
		// Once the second entry takes id 5, getItem(5) returns it over any earlier entry with that
		// id.
		Assert.Same(db.items[1], new ItemsDatabase(new[] { db.items[0], db.items[1] }).getItem(db.items[1].id));
		db.items[1].id = 5;
		Assert.Same(db.items[1], db.getItem(5));
	}
}
