// Stand-in for the Unity engine: objects, components, behaviours and their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;
		internal virtual bool gone { get { return destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.gone; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// Equals compares references only, so here a destroyed object does not equal null. Unity's
		/// Equals follows the same null rule as ==.
		/// </summary>
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Host.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			(go ?? ((Component)target).gameObject).kept = true;
		}
		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}
		/// <summary>
		/// Only components of active game objects are searched, so asking for GameObject gives an
		/// empty array. Unity returns the active game objects for that type.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.objects)
				if (go.active)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool isActive = true;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public bool active {
			get { return isActive && !gone; }
			set {
				if (isActive == value || gone) return;
				isActive = value;
				if (Host.building) return;
				if (value) Host.Enable(this);
				else Host.Disable(this);
			}
		}

		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true); }

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.FindAll(go => go.active && go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool gone { get { return destroyed || gameObject.gone; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
		public Animation animation { get { return gameObject.animation; } }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public sealed class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, enabledNow, started;
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
