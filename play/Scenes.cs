// The scenes of the game, built in code with the objects and field values that each scene holds.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Launch builds index 0, and Application.LoadLevel finds a scene by these names. Every level
	/// string set below (menu rows, doors, nextLevel, nameLevel, loadNextLevel) has to match one of
	/// them, or the host logs an error and stays in the current scene.
	/// </summary>
	public static void Register() {
		Host.AddScene(0, "loader", Loader);
		Host.AddScene(1, "menu", Menu);
		Host.AddScene(2, "resetAll", Options);
		Host.AddScene(3, "first", First);
		Host.AddScene(4, "office", Office);
		Host.AddScene(5, "second", Second);
		Host.AddScene(6, "look", Look);
		Host.AddScene(7, "intro", Intro);
		Host.AddScene(8, "story", Story);
		Host.AddScene(9, "end", End);
	}

	/// <summary>
	/// Textures are 64 by 64 placeholders; only the name matters, since GUI records print an image
	/// by its name.
	/// </summary>
	static Texture2D Tex(string name) {
		return new Texture2D(64, 64) { name = name };
	}

	static Texture2D[] Textures(params string[] names) {
		return System.Array.ConvertAll(names, Tex);
	}

	static Material[] Skies(params string[] names) {
		return System.Array.ConvertAll(names, name => new Material(name));
	}

	static AudioClip[] Clips(params string[] names) {
		return System.Array.ConvertAll(names, name => new AudioClip(name));
	}

	static GUISkin Skin(string name) {
		return new GUISkin { name = name };
	}

	static GameObject Make(string name, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// The collider is a 100 by 80 by 10 box centred on the position, so a ray from a screen point
	/// hits it within 50 units across and 40 up or down. The grata at (400, 300), for instance,
	/// takes x from 350 to 450 and y from 260 to 340.
	/// </summary>
	static GameObject Touchable(string name, float x, float y, string tag) {
		GameObject go = Make(name, x, y);
		go.tag = tag;
		go.AddComponent<Collider>().size = new Vector3(100, 80, 10);
		return go;
	}

	/// <summary>
	/// The camera sits at the centre of the 1024 by 768 screen set in Program, at z -10 in front of
	/// the collider boxes (z -5 to 5), and its tag is what Camera.main looks for.
	/// </summary>
	static GameObject MainCamera() {
		GameObject go = Make("MainCamera", 512, 384);
		go.transform.position.z = -10;
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		return go;
	}

	static GameObject BubbleCamera() {
		GameObject go = MainCamera();
		go.AddComponent<bubbleInput>();
		go.AddComponent<bubbleController>();
		return go;
	}

	/// <summary>
	/// Inventory entries are made in the loader. Their ids are the ones the scene objects refer to,
	/// such as 5 for the key picked up in the office and needed by its archive door, and 7 for the
	/// screwdriver the vent needs.
	/// </summary>
	static PickableItemInventory Item(int id, string name, bool usable) {
		PickableItemInventory item = new GameObject("item " + name).AddComponent<PickableItemInventory>();
		item.id = id;
		item.usable = usable;
		item.appeareance = Tex(name);
		item.thumbnail = Tex(name + " thumbnail");
		return item;
	}

	static void Loader() {
		Player player = new GameObject("Player").AddComponent<Player>();
		GameObject controllers = new GameObject("globalController");
		globalController gl = controllers.AddComponent<globalController>();
		gl.pl = player;
		// There are eleven state names, as many as gui.positions has points below; several of them
		// are also the skybox material names used in First, Office, Second and Look.
		gl.statesList = new string[] { "cella buia", "cella", "cella illuminata", "sottoscala", "scala", "ufficio", "archivio", "ripostiglio", "corridoio", "seconda", "terrazza" };
		GUIController gui = controllers.AddComponent<GUIController>();
		gui.skForInventary = Skin("inventory skin");
		gui.textForLabel = Skin("label skin");
		gui.frecce = Textures("arrow right", "arrow left");
		gui.waitImage = new Texture2D(256, 128) { name = "wait" };
		gui.windRose = Tex("compass");
		gui.maps = Textures("map cell", "map office", "map second", "map roof");
		// The points are given as fractions between 0 and 1 rather than in pixels.
		gui.positions = new Vector2[] { new Vector2(0.2f, 0.7f), new Vector2(0.3f, 0.7f), new Vector2(0.3f, 0.6f), new Vector2(0.5f, 0.4f), new Vector2(0.6f, 0.3f),
			new Vector2(0.3f, 0.5f), new Vector2(0.6f, 0.5f), new Vector2(0.7f, 0.2f), new Vector2(0.5f, 0.8f), new Vector2(0.5f, 0.5f), new Vector2(0.4f, 0.3f) };
		gui.pointerFrames = Textures("pointer 1", "pointer 2", "pointer 3");
		gui.nullImageMap = Tex("map background");
		gui.back = Tex("back");
		gui.menu = Tex("menu");
		gui.backIcon = Tex("back icon");
		gui.inventImg = Tex("inventory");
		gui.nullImage = Tex("blank");
		gui.nextImage = Tex("next");
		GameObject sound = new GameObject("AudioController");
		sound.AddComponent<AudioSource>();
		AudioController audio = sound.AddComponent<AudioController>();
		audio.loops = Clips("menu theme", "cell theme", "office theme", "second theme", "intro theme");
		// There are ten entries, one for each scene index in Register when read in order: entry 4
		// (office) is 2, the office theme, and entry 0 (loader) is -1, which indexes none of the
		// five loops.
		audio.indexLoop = new int[] { -1, 0, 0, 1, 2, 3, 3, 4, 4, 0 };
		// These are the sound names that Door.sound refers to; the office's note door uses the
		// name laugh.
		audio.sfx = Clips("item picked", "door opens", "door closed", "gui opens", "error", "code ok", "laugh", "skid");
		gl.items = new PickableItemInventory[] { Item(5, "key", true), Item(7, "screwdriver", true), Item(9, "photo", false), Item(12, "level key", true),
			Item(24, "green square", false), Item(27, "torch battery", true), Item(31, "fire beater", true), Item(34, "eggs", false), Item(38, "coins", true),
			Item(49, "red box", false), Item(53, "level 4 key", true), Item(57, "card", true), Item(58, "arduino battery", true) };
		new GameObject("loader").AddComponent<LoaderController>();
	}

	static void Menu() {
		GameObject camera = MainCamera();
		camera.AddComponent<dragDrop>();
		MenuController menu = camera.AddComponent<MenuController>();
		string[] levels = { "intro", "first", "office", "second", "look", "end" };
		menu.menuElementsList = new MenuElement[levels.Length];
		for (int i = 0; i < levels.Length; i++) {
			// Row 0 (intro) sits at (60, 45) and is tagged draggable. The others line up at x 512
			// with y = 700 - 100 * i, so first is at 600 and end at 200.
			MenuElement row = Touchable("row " + levels[i], i == 0 ? 60 : 512, i == 0 ? 45 : 700 - 100 * i, i == 0 ? "draggable" : "Untagged").AddComponent<MenuElement>();
			row.level = levels[i];
			row.id = i;
			// Rows start inactive, so the host skips them when enabling the new scene's objects.
			// They get no Awake or OnEnable until something activates them.
			row.gameObject.active = false;
			menu.menuElementsList[i] = row;
		}
		// The options button loads the scene registered as resetAll, which Options builds.
		Touchable("options", 900, 700, "Untagged").AddComponent<MenuElement>().level = "resetAll";
	}

	static void Options() {
		MenuController menu = MainCamera().AddComponent<MenuController>();
		menu.skForDeleteAll = Skin("reset skin");
		menu.skinNoButton = Skin("plain skin");
		menu.interactivityImage = Textures("touch mode", "gyro mode", "reversed gyro mode");
		menu.musicImage = Textures("music on", "music off");
		menu.backIcon = Tex("back icon");
	}

	static void First() {
		BubbleCamera();
		firstController first = new GameObject("firstController").AddComponent<firstController>();
		first.skyboxes = Skies("cella buia", "cella", "cella illuminata", "sottoscala");
		// The host clears RenderSettings.skybox before each build, so each scene that wants a sky
		// sets it itself; First starts on skyboxes[0].
		RenderSettings.skybox = first.skyboxes[0];
		first.nullImage = Tex("blank");
		first.kEraseAccelerationThreshold = 1.5f;
		first.maniLight = Make("maniLight", 512, 600).AddComponent<Light>();
		first.maniLegate = Make("maniLegate", 512, 150);
		ObjInteractive tied = first.maniLegate.AddComponent<ObjInteractive>();
		tied.interactivity = "shake";
		tied.youWantToAvoidTheDeactivation = true;
		customBehaviorDarkToLight bars = first.maniLegate.AddComponent<customBehaviorDarkToLight>();
		// The chained assignments make the customBehaviorDarkToLight and the firstController share
		// the same three arrays rather than copies. In all three, index 0 is the grata and index 1
		// the sbarra.
		bars.crossingBars = first.crossingBars = new GameObject[] { Touchable("grata", 400, 300, "grata"), Make("sbarra", 600, 300) };
		bars.dark = first.dark = new Transform[] { Make("grata dark", 380, 250).transform, Make("sbarra dark", 620, 250).transform };
		bars.darkToLight = first.darkToLight = new Transform[] { Make("grata lit", 400, 300).transform, Make("sbarra lit", 600, 300).transform };
		// Only the dark poses are turned, 20 degrees about z; the lit poses keep no rotation and
		// sit at the same positions as the bars.
		foreach (Transform pose in first.dark) pose.rotation = Quaternion.Euler(new Vector3(0, 0, 20));
		first.lima = Touchable("lima", 200, 120, "lima");
		first.pathLimaToCrossingBars = new Transform[] { Make("lima path 1", 300, 60).transform, Make("lima path 2", 400, -10).transform };
		first.Guilima = new GameObject("Guilima").AddComponent<GUIText>();
		Touchable("interruttore", 900, 500, "0");
		GameObject passage = Touchable("passaggio", 750, 150, "1");
		TutorialController tutorial = new GameObject("TutorialController").AddComponent<TutorialController>();
		tutorial.maniLegate = tied;
		tutorial.lima = passage;
		tutorial.shake = Tex("shake hint");
		tutorial.bubble = Tex("bubble hint");
		tutorial.inventaryT = Tex("inventory hint");
	}

	static Door Door(string name, float x, float y, string whatsnext, string nextLevel) {
		Door door = Touchable(name, x, y, "Untagged").AddComponent<Door>();
		door.activeNow = true;
		door.whatsnext = whatsnext;
		door.nextLevel = nextLevel;
		// Every door built here starts active and untagged, with a two-second suggestion time.
		door.secondsLastSuggestion = 2;
		return door;
	}

	static ObjInteractive Interactive(string name, float x, float y, string interactivity, string suggestion) {
		ObjInteractive obj = Touchable(name, x, y, "toDeactivate").AddComponent<ObjInteractive>();
		obj.interactivity = interactivity;
		obj.suggestion = suggestion;
		obj.secondsLastSuggestion = 2;
		// Each object from this helper is tagged toDeactivate and has
		// youWantToAvoidTheDeactivation set.
		obj.youWantToAvoidTheDeactivation = true;
		return obj;
	}

	static PickableItem Pickable(int id, string name, float x, float y, string sugg) {
		PickableItem item = Touchable(name, x, y, "Untagged").AddComponent<PickableItem>();
		item.id = id;
		item.sugg = sugg;
		return item;
	}

	static void Office() {
		RenderSettings.skybox = new Material("ufficio");
		BubbleCamera();
		new GameObject("LevelController").AddComponent<LevelController>();
		Pickable(5, "key", 150, 300, "A key: it may open a door");
		Pickable(9, "photo", 300, 300, string.Empty);
		GameObject screwdriver = Pickable(7, "screwdriver", 450, 150, string.Empty).gameObject;
		screwdriver.active = false;
		SecurityKeyboard keypad = Touchable("keypad", 850, 400, "Untagged").AddComponent<SecurityKeyboard>();
		// The exit door lists this keypad in skNeedToUnlock, and its code is 1234.
		keypad.codebon = "1234";
		keypad.appeareance = Tex("keypad");

		Door exit = Door("doorKeypad", 700, 400, "nextLevel", "second");
		exit.skNeedToUnlock = new SecurityKeyboard[] { keypad };
		exit.suggestion = "The door needs a code";
		exit.animateThis = true;
		// The stub Animation indexer creates the state on first use, so this sets a one-second
		// animazionePorta clip on the exit.
		exit.gameObject.AddComponent<Animation>()["animazionePorta"].length = 1;

		Door end = Door("doorEnd", 300, 500, "endLevel", "end");
		end.endLevel = Tex("office end");
		Door note = Door("doorNote", 600, 500, "showImage", "office");
		note.endLevel = Tex("note");
		// The note door's nextLevel is its own office scene, and its sound, laugh, is one of the
		// loader's sfx names.
		note.killWhenFired = "officeNote";
		note.skybox = new Material("ripostiglio");
		note.sound = "laugh";
		// Both doors start inactive; the archive door lists them in objToActivate.
		end.gameObject.active = note.gameObject.active = false;

		Door archive = Door("doorArchive", 150, 500, "skybox", string.Empty);
		archive.kNeedToUnlock = new int[] { 5 };
		archive.suggestion = "It is locked";
		archive.skybox = new Material("archivio");
		archive.hideOnChangeSkybox = true;
		archive.objToActivate = new GameObject[] { end.gameObject, note.gameObject };

		ObjInteractive drawer = Interactive("drawer", 450, 150, "tap", string.Empty);
		drawer.state = 1;
		drawer.textBeforeDestroy = "The drawer is open";
		// The screwdriver starts inactive and is listed here, and the vent below needs its id 7.
		drawer.objToActivate = new GameObject[] { screwdriver };
		Interactive("safe", 600, 150, "shake", "Shake it!").life = 5;
		Interactive("painting", 750, 250, "sugg", "Nothing behind the painting");
		ObjInteractive vent = Interactive("vent", 900, 150, "tap", "The screws are too tight");
		vent.objNeeded = new int[] { 7 };
		// The lamp has only a tag and a collider, and no behaviour.
		Touchable("lamp", 300, 650, "toDeactivate");
	}

	static void Second() {
		RenderSettings.skybox = new Material("seconda");
		GameObject camera = MainCamera();
		// This camera uses a FixedBubbleController and OnTap instead of the bubble camera helper.
		FixedBubbleController view = camera.AddComponent<FixedBubbleController>();
		view.offset = 90;
		view.limit = 30;
		camera.AddComponent<OnTap>();
		secondController second = new GameObject("secondController").AddComponent<secondController>();
		second.skyboxes = Skies("seconda", "seconda illuminata", "corridoio");
		second.nullImage = Tex("blank");
		Touchable("crate", 300, 300, "Untagged").AddComponent<OnTapReceiver>();
		new GameObject("GyroController").AddComponent<GyroController>();
		new GameObject("SuggestionController").AddComponent<SuggestionController>();
	}

	static void Look() {
		RenderSettings.skybox = new Material("terrazza");
		MainCamera().AddComponent<bubbleTouch>();
	}

	static void Intro() {
		VideoController video = MainCamera().AddComponent<VideoController>();
		video.nameVideo = "Intro.m4v";
		// story is the name of scene 8.
		video.nameLevel = "story";
	}

	static void Story() {
		MainCamera();
		new GameObject("story").AddComponent<introController>().skin = Skin("story skin");
	}

	static void End() {
		ImageController image = MainCamera().AddComponent<ImageController>();
		image.tex = Tex("the end");
		// menu is the name of scene 1.
		image.loadNextLevel = "menu";
		image.sk = Skin("image skin");
		image.back = Tex("back");
	}
}
