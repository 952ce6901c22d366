// Replacement for iTween (outside code): the tweens that the scripts start. Each runs as a
// component of its object on the engine's frames, dies with it, and ends exactly on its target.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	string kind, easetype;
	float duration, elapsed, eased;
	Vector3[] path;
	Vector3 amount, origin;
	Quaternion from, to;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) {
		Launch(target, "move", time, null).path = new Vector3[] { target.transform.position, position };
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Transform[] points = (Transform[])args["path"];
		Vector3[] path = new Vector3[points.Length + 1];
		path[0] = target.transform.position;
		for (int i = 0; i < points.Length; i++) path[i + 1] = points[i].position;
		Launch(target, "move", Convert.ToSingle(args["time"]), (string)args["easetype"]).path = path;
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time) {
		iTween tween = Launch(target, "rotate", time, null);
		tween.from = target.transform.rotation;
		tween.to = Quaternion.Euler(rotation);
	}

	public static void MoveAdd(GameObject target, Hashtable args) {
		iTween tween = Launch(target, "add", Convert.ToSingle(args["time"]), (string)args["easetype"]);
		tween.amount = new Vector3(Convert.ToSingle(args["x"] ?? 0), Convert.ToSingle(args["y"] ?? 0), Convert.ToSingle(args["z"] ?? 0));
	}

	// A shake started while another runs on the object is dropped, so the object comes back where it started.
	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		if (target.components.Exists(c => c is iTween other && other.kind == "shake")) return;
		// The offset is the full amount scaled down linearly and flips sign every frame, instead
		// of iTween's random offsets.
		iTween tween = Launch(target, "shake", time, null);
		tween.amount = amount;
		tween.origin = target.transform.position;
	}

	static iTween Launch(GameObject target, string kind, float time, string easetype) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = time;
		tween.easetype = easetype;
		return tween;
	}

	/// <summary>
	/// Only easeInBack is shaped; any other name, and the null that the overloads taking a time
	/// pass, runs linearly. iTween's own default ease is easeOutExpo.
	/// </summary>
	float Ease(float t) {
		const float s = 1.70158f;
		return easetype == "easeInBack" ? t * t * ((s + 1) * t - s) : t;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / duration), e = Ease(t);
		if (kind == "move") transform.position = Along(e);
		else if (kind == "rotate") transform.rotation = t < 1 ? Quaternion.Lerp(from, to, e) : to;
		else if (kind == "add") transform.position = transform.position + amount * (e - eased);
		else transform.position = t < 1 ? origin + amount * ((1 - t) * (Host.frameCount % 2 == 0 ? 1 : -1)) : origin;
		eased = e;
		if (t >= 1) Destroy(this);
	}

	Vector3 Along(float e) {
		float length = 0;
		for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
		float left = e * length;
		for (int i = 1; i < path.Length; i++) {
			float step = Vector3.Distance(path[i - 1], path[i]);
			if (left < step) return path[i - 1] + (path[i] - path[i - 1]) * (left / step);
			left -= step;
		}
		return path[path.Length - 1];
	}
}
