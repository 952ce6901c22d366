using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays a script through play/ on a prefs file of its own; the engine's state stays readable after.
public static class Game {
	public const string Office = "level\t2\n";

	public static string Run(string script, string prefs = "") {
		return Run(script, prefs, Path.GetTempFileName());
	}

	public static string Run(string script, string prefs, string file) {
		if (prefs != null) File.WriteAllText(file, prefs);
		StringWriter output = new StringWriter();
		Program.Run(new StringReader(script), output, file);
		return output.ToString();
	}

	public static string Tap(float x, float y) {
		return "touch began " + x + " " + y + "\nframe\ntouch ended " + x + " " + y + "\nframe\n";
	}

	// From the menu, through a row's wait image, into its scene.
	public static string Row(float y) {
		return "wait 1\n" + Tap(512, y) + "wait 2.5\n";
	}

	public static T Find<T>() where T : Object {
		return (T)Object.FindObjectOfType(typeof(T));
	}

	public static string Last(string output) {
		return output.Substring(output.LastIndexOf("scene "));
	}

	public static void Near(Vector3 expected, Quaternion actual) {
		Quaternion q = Quaternion.Euler(expected);
		Assert.InRange(System.Math.Abs(q.x * actual.x + q.y * actual.y + q.z * actual.z + q.w * actual.w), 0.9999f, 1.0001f);
	}
}
