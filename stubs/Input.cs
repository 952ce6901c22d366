// Stand-in for the Unity engine: input and device state (set by the host), screen, application,
// time, prefs kept in a file, and the log.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum iPhoneMovieControlMode { Full, Minimal, CancelOnTouch, Hidden }

	public struct Touch {
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
		public int fingerId { get; internal set; }
	}

	public class Gyroscope {
		public Quaternion attitude { get; internal set; }
		public bool enabled { get; set; }
	}

	public static class Input {
		public static Touch[] touches { get; internal set; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 acceleration { get; internal set; }
		public static DeviceOrientation deviceOrientation { get; internal set; }
		public static Gyroscope gyro { get; } = new Gyroscope();
		/// <summary>
		/// This is always true here, whereas Unity reports whether the device has a gyroscope.
		/// </summary>
		public static bool isGyroAvailable { get { return true; } }
	}

	public static class Screen {
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static int sleepTimeout;
	}

	public static class iPhoneUtils {
		/// <summary>
		/// Unlike Unity, no vibration or movie happens here; each call only adds a report line.
		/// </summary>
		public static void Vibrate() { Host.Report("vibrate"); }
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode) { Host.Report("movie " + path); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
	}

	public static class Time {
		public static float time { get { return (float)Host.time; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>
		/// Unlike Unity's platform storage, prefs are kept as key-tab-int lines in the host's prefs
		/// file, and only when a path was given.
		/// </summary>
		public static void Save() {
			if (Host.prefsFile == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(Host.prefsFile, lines);
		}
		internal static void Load() {
			values.Clear();
			if (Host.prefsFile == null || !File.Exists(Host.prefsFile)) return;
			foreach (string line in File.ReadAllLines(Host.prefsFile)) {
				string[] pair = line.Split('\t');
				values[pair[0]] = int.Parse(pair[1]);
			}
		}
	}

	public static class Debug {
		public static void Log(object message) { Host.Report("log " + message); }
		public static void LogWarning(object message) { Host.Report("warning " + message); }
		public static void LogError(object message) { Host.Report("error " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
