// Stand-in for the Unity engine: the host side, through which a host program registers and loads
// scenes, feeds input, runs frames in Unity's order and reads what the engine reported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static int frameCount;
		internal static double time;
		static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> toDestroy = new List<Object>();
		static List<Touch> nextTouches = new List<Touch>();
		static int levelToLoad = -1;

		public static float frameTime = 1 / 30f;
		public static string prefsFile;
		public static List<string> log = new List<string>();
		public static Action<string> reported;
		public static List<GuiCall> gui = new List<GuiCall>();

		public static void AddScene(int index, string name, Action build) {
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		public static void SetScreen(int width, int height) {
			Screen.width = width;
			Screen.height = height;
		}

		// Starts a new run: the engine's state is cleared, the prefs file read and the first scene loaded.
		public static void Launch() {
			objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			nextTouches.Clear();
			log.Clear();
			gui.Clear();
			levelToLoad = -1;
			frameCount = 0;
			time = 0;
			Time.timeScale = 1;
			Input.touches = new Touch[0];
			Input.acceleration = new Vector3(0, 0, -1);
			Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
			Input.gyro.attitude = Quaternion.identity;
			Input.gyro.enabled = false;
			PlayerPrefs.Load();
			Load(0, false);
		}

		public static void Quit() {
			PlayerPrefs.Save();
		}

		public static void Touch(TouchPhase phase, Vector2 position, Vector2 delta, int finger) {
			nextTouches.Add(new Touch { phase = phase, position = position, deltaPosition = delta, fingerId = finger });
		}
		public static int touchesGiven { get { return nextTouches.Count; } }
		public static void Click(Vector2 position) { GUI.click = position; }
		public static void Accelerate(Vector3 acceleration) { Input.acceleration = acceleration; }
		public static void Orient(DeviceOrientation orientation) { Input.deviceOrientation = orientation; }
		public static void Attitude(Vector3 eulerAngles) { Input.gyro.attitude = Quaternion.Euler(eulerAngles); }

		public static GameObject Find(string name) { return objects.Find(go => go.active && go.name == name); }
		public static List<GameObject> ActiveObjects() { return objects.FindAll(go => go.active); }

		public static void Send(string objectName, string message, object value) {
			GameObject go = Find(objectName);
			if (go == null) Debug.LogError("no active object " + objectName);
			else Send(go, message, value, value != null);
		}

		public static void Wait(float seconds) {
			for (int i = (int)Math.Ceiling(seconds / frameTime - 1e-3); i > 0; i--) Frame();
		}

		/// <summary>
		/// Unlike Unity, each frame lasts exactly frameTime times timeScale. It runs only Start,
		/// Update, coroutines and one OnGUI call per behaviour, with no FixedUpdate or LateUpdate,
		/// and touches queued by the host last for this frame only.
		/// </summary>
		public static void Frame() {
			frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			time += Time.deltaTime;
			Input.touches = nextTouches.ToArray();
			nextTouches.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabledNow && !b.gone) {
					b.started = true;
					Call(b, "Start", null, false);
				}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabledNow && !b.gone) Call(b, "Update", null, false);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.resumeFrame < frameCount && time + 1e-5 >= c.resumeAt) Step(c);
			coroutines.RemoveAll(c => c.done);
			GUI.record = new List<GuiCall>();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabledNow && !b.gone) {
					GUI.Reset();
					Call(b, "OnGUI", null, false);
				}
			gui = GUI.record;
			GUI.click = null;
			while (toDestroy.Count > 0) {
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (levelToLoad >= 0) {
				int index = levelToLoad;
				levelToLoad = -1;
				Load(index, true);
			}
		}

		internal static void Report(string line) {
			log.Add(line);
			if (reported != null) reported(line);
		}

		internal static void LoadLevel(string name) {
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> scene in scenes)
				if (scene.Value.Key == name) {
					levelToLoad = scene.Key;
					return;
				}
			Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		static void Load(int index, bool notify) {
			foreach (GameObject go in objects.ToArray())
				if (!go.kept) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Report("load " + scenes[index].Key);
			RenderSettings.skybox = null;
			int first = objects.Count;
			building = true;
			try {
				scenes[index].Value();
			} finally {
				building = false;
			}
			foreach (GameObject go in objects.GetRange(first, objects.Count - first))
				if (go.active) Enable(go);
			if (notify)
				foreach (MonoBehaviour b in Behaviours())
					if (b.enabledNow && !b.gone) Call(b, "OnLevelWasLoaded", index, true);
		}

		static List<MonoBehaviour> Behaviours() {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				if (go.active)
					foreach (Component c in go.components)
						if (c is MonoBehaviour b) found.Add(b);
			return found;
		}

		// A scene holds no null arrays or strings in its behaviours' public fields.
		internal static void Added(Component c) {
			if (!(c is MonoBehaviour b)) return;
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(b) == null) {
					if (f.FieldType == typeof(string)) f.SetValue(b, string.Empty);
					else if (f.FieldType.IsArray) f.SetValue(b, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
			if (!building && b.gameObject.active) Wake(b);
		}

		internal static void Enable(GameObject go) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b) Wake(b);
		}

		static void Wake(MonoBehaviour b) {
			if (!b.gameObject.active || b.gone || b.enabledNow) return;
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null, false);
			}
			b.enabledNow = true;
			Call(b, "OnEnable", null, false);
		}

		internal static void Disable(GameObject go) {
			foreach (Component c in go.components.ToArray()) Disable(c);
		}

		static void Disable(Component c) {
			if (c is MonoBehaviour b && b.enabledNow) {
				b.enabledNow = false;
				Call(b, "OnDisable", null, false);
				StopCoroutines(b);
			}
		}

		internal static void Destroy(Object o) {
			if (!ReferenceEquals(o, null) && !o.gone && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void DestroyNow(Object o) {
			if (o.gone) return;
			GameObject go = o as GameObject;
			List<Component> parts = go != null ? new List<Component>(go.components) : new List<Component> { (Component)o };
			foreach (Component c in parts) Disable(c);
			foreach (Component c in parts)
				if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy", null, false);
			foreach (Component c in parts) {
				if (c is MonoBehaviour b) StopCoroutines(b);
				c.destroyed = true;
			}
			if (go != null) {
				go.destroyed = true;
				objects.Remove(go);
			}
			else ((Component)o).gameObject.components.Remove((Component)o);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner)) c.done = true;
		}

		static void Step(Coroutine c) {
			try {
				c.done = !c.routine.MoveNext();
			} catch (Exception e) {
				c.done = true;
				Debug.LogError(e.GetType().Name + ": " + e.Message);
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = time + (wait != null ? wait.seconds : 0);
			c.resumeFrame = frameCount;
		}

		// Calls a behaviour's method of that name, public or not, with the value where it takes one;
		// false when it has none. An exception is logged, as Unity does, and the frame goes on.
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool Call(MonoBehaviour b, string name, object value, bool hasValue) {
			string key = b.GetType().FullName + "." + name + hasValue;
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1 && (m == null || candidate.GetParameters().Length == (hasValue ? 1 : 0)))
							m = candidate;
				methods[key] = m;
			}
			if (m == null) return false;
			ParameterInfo[] parameters = m.GetParameters();
			object[] args = new object[parameters.Length];
			try {
				if (parameters.Length == 1 && value != null)
					args[0] = parameters[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, parameters[0].ParameterType);
				m.Invoke(b, args);
			} catch (Exception e) {
				Exception cause = e is TargetInvocationException ? e.InnerException : e;
				Debug.LogError(cause.GetType().Name + ": " + cause.Message);
			}
			return true;
		}

		internal static void Send(GameObject go, string message, object value, bool hasValue) {
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && Call(b, message, value, hasValue)) received = true;
			if (!received) Debug.LogError("SendMessage " + message + " has no receiver!");
		}
	}
}
