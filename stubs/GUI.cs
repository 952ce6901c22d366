// Stand-in for the Unity engine: the immediate-mode GUI. Each pass is recorded in order; a button
// is pressed in the pass in which the host's pending click lies inside it.
using System.Collections.Generic;
using System.Numerics;

namespace UnityEngine {
	public class GuiCall {
		public string kind, text, image;
		public Rect rect;
		public Color color, background;
		public float angle;

		public override string ToString() {
			string s = kind + " " + rect + (text != null ? " \"" + text + "\"" : "") + (image != null ? " " + image : "");
			if (color.r + color.g + color.b + color.a != 4) s += " color " + color;
			if (background.r + background.g + background.b + background.a != 4) s += " background " + background;
			return angle != 0 ? s + " rotated " + angle.ToString("0.#") : s;
		}
	}

	public static class GUI {
		public static GUISkin skin;
		public static Color color, backgroundColor;
		internal static Matrix3x2 matrix;
		internal static float angle;
		internal static List<GuiCall> record = new List<GuiCall>();
		internal static UnityEngine.Vector2? click;

		internal static void Reset() {
			skin = null;
			color = backgroundColor = Color.white;
			matrix = Matrix3x2.Identity;
			angle = 0;
		}

		public static bool Button(Rect position, Texture2D image) { return Press(Draw("button", position, null, image)); }
		public static bool Button(Rect position, string text) { return Press(Draw("button", position, text, null)); }
		public static void Label(Rect position, string text) { Draw("label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text, style.normal.background); }
		public static void Box(Rect position, string text) { Draw("box", position, text, null); }
		public static void DrawTexture(Rect position, Texture2D image) { Draw("texture", position, null, image); }

		static Rect Draw(string kind, Rect position, string text, Texture2D image) {
			record.Add(new GuiCall { kind = kind, rect = position, text = text, image = image ? image.name : null, color = color, background = backgroundColor, angle = angle });
			return position;
		}

		/// <summary>
		/// Unlike Unity, which reacts to mouse events, a button here is pressed when the pending
		/// click falls inside it once mapped back through GUI.matrix; the click is then spent.
		/// </summary>
		static bool Press(Rect position) {
			if (click == null) return false;
			Matrix3x2.Invert(matrix, out Matrix3x2 inverse);
			System.Numerics.Vector2 p = System.Numerics.Vector2.Transform(new System.Numerics.Vector2(click.Value.x, click.Value.y), inverse);
			if (!position.Contains(new UnityEngine.Vector2(p.X, p.Y))) return false;
			click = null;
			return true;
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, UnityEngine.Vector2 pivotPoint) {
			GUI.matrix = GUI.matrix * Matrix3x2.CreateRotation(angle * Mathf.Deg2Rad, new System.Numerics.Vector2(pivotPoint.x, pivotPoint.y));
			GUI.angle += angle;
		}
	}
}
