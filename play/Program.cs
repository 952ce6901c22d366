// The start: builds the scenes, launches the loader scene and plays the input read from a script.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		// Fixing the invariant culture makes every number the program prints, such as vectors and
		// the fov, use a dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		int prefs = Array.IndexOf(args, "--prefs");
		// The prefs path is the word after --prefs; without such a word it stays null, and
		// PlayerPrefs then neither reads nor writes a file.
		Run(Console.In, Console.Out, prefs >= 0 && prefs + 1 < args.Length ? args[prefs + 1] : null);
	}

	public static void Run(TextReader script, TextWriter output, string prefsFile) {
		Host.prefsFile = prefsFile;
		Host.SetScreen(1024, 768);
		Host.frameTime = 1 / 30f;
		Host.reported = output.WriteLine;
		Scenes.Register();
		// Launch reads the prefs file and builds scene 0, so the path and the scenes have to be
		// set before it.
		Host.Launch();
		string line;
		while ((line = script.ReadLine()) != null) {
			// Text after # is dropped and the rest is split on whitespace, so "frame 3 # skip"
			// gives frame and 3.
			string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Missing words, numbers that do not parse and unknown phase names all end in a
			// bad-command line, and the script goes on.
			try {
				if (w.Length > 0) Command(w, output);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				output.WriteLine("bad command: " + line);
			}
		}
		Host.Quit();
	}

	static float F(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Command(string[] w, TextWriter output) {
		switch (w[0]) {
			case "touch":
				Vector2 delta = w.Length > 5 ? new Vector2(F(w[4]), F(w[5])) : new Vector2(0, 0);
				// The words are phase, x and y, then optional dx, dy and finger. Without a finger,
				// the count of touches already queued for the next frame is used, so two touches
				// in a row get fingers 0 and 1.
				Host.Touch(Enum.Parse<TouchPhase>(w[1], true), new Vector2(F(w[2]), F(w[3])), delta, w.Length > 6 ? int.Parse(w[6]) : Host.touchesGiven);
				break;
			case "click":
				Host.Click(new Vector2(F(w[1]), F(w[2])));
				break;
			case "accel":
				Host.Accelerate(new Vector3(F(w[1]), F(w[2]), F(w[3])));
				break;
			case "gyro":
				Host.Attitude(new Vector3(F(w[1]), F(w[2]), F(w[3])));
				break;
			case "orientation":
				Host.Orient(w[1] == "right" ? DeviceOrientation.LandscapeRight : w[1] == "left" ? DeviceOrientation.LandscapeLeft : throw new FormatException());
				break;
			case "frame":
				for (int n = w.Length > 1 ? int.Parse(w[1]) : 1; n > 0; n--) Host.Frame();
				break;
			case "wait":
				Host.Wait(F(w[1]));
				break;
			case "send":
				object value = null;
				// The value is an int if it parses as one, else a float, else the word itself: 3,
				// 2.5 and on give 3, 2.5f and "on".
				if (w.Length > 3) value = int.TryParse(w[3], out int i) ? i : float.TryParse(w[3], NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : w[3];
				Host.Send(w[1], w[2], value);
				break;
			case "screen":
				PrintScreen(output);
				break;
			default:
				throw new FormatException();
		}
	}

	static void PrintScreen(TextWriter output) {
		output.WriteLine("scene " + Application.loadedLevelName + " (" + Application.loadedLevel + ")");
		output.WriteLine("skybox " + (RenderSettings.skybox ? RenderSettings.skybox.name : "none"));
		if (Camera.main) output.WriteLine("camera " + Camera.main.transform.rotation.eulerAngles + " fov " + Camera.main.fieldOfView.ToString("0.#"));
		foreach (GameObject go in Host.ActiveObjects()) {
			GUIText text = go.GetComponent<GUIText>();
			output.WriteLine("object " + go.name + " " + go.transform.position + (text ? " \"" + text.text + "\"" : ""));
		}
		// Host.gui holds the last frame's OnGUI pass, recorded before any level load that frame
		// started.
		foreach (GuiCall call in Host.gui) output.WriteLine("gui " + call);
	}
}
