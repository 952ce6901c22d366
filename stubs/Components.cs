// Stand-in for the Unity engine: camera, physics, lights, sound, animation and the assets
// (placeholders with a name and no content).
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		public Material(string name) { this.name = name; }
	}

	public class Texture2D : Object {
		public int width, height;
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class GUISkin : Object {
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class Camera : Component {
		public float fieldOfView = 60;
		public static Camera main {
			get {
				GameObject go = Host.objects.Find(o => o.active && o.tag == "MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public static Camera mainCamera { get { return main; } }
		public Ray ScreenPointToRay(Vector3 position) {
			// Unlike Unity's projection through the camera, this ray starts at the point's x and y
			// at the camera's depth and runs along z.
			return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	// A box of size around its object's position.
	public class Collider : Component {
		public Vector3 size = new Vector3(100, 100, 100);
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
		/// <summary>
		/// Unlike Unity, the ray's direction is ignored: a box is hit when it spans the origin's x
		/// and y and reaches its depth.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = (Collider)o;
				Vector3 p = c.transform.position, h = c.size * 0.5f;
				if (ray.origin.x < p.x - h.x || ray.origin.x > p.x + h.x || ray.origin.y < p.y - h.y || ray.origin.y > p.y + h.y || p.z + h.z < ray.origin.z) continue;
				float distance = System.Math.Max(0, p.z - h.z - ray.origin.z);
				if (distance <= nearest) {
					nearest = distance;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public class GUIText : Component {
		public string text;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public void Play() { Host.Report("play " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop() { Host.Report("stop " + clip.name); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Host.Report("sound " + clip.name); }
	}

	public class AnimationState {
		public float length;
	}

	public class Animation : Component {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			get {
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}
		public void Play(string animation) { Host.Report("animation " + name + " " + animation); }
	}
}
