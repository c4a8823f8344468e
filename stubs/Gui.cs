// Unity engine stand-in (not Unity): immediate-mode GUI that records what each OnGUI pass draws and
// answers the host's clicks and values, GUI elements, textures and gizmos. Nothing is rendered; see ENGINE.md.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>One thing an OnGUI pass drew: its number in the frame, kind, text, texture, place and GUI matrix.</summary>
	public class GUIControl
	{
		public int number;
		public string kind, text;
		public Texture texture;
		public Rect rect;
		public Matrix4x4 matrix;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static List<GUIControl> drawing = new List<GUIControl>();
		static string click;
		static bool clickTaken;
		static readonly Dictionary<int, string> values = new Dictionary<int, string>();

		/// <summary>What the last whole OnGUI pass drew, in order.</summary>
		public static IReadOnlyList<GUIControl> controls { get; private set; } = new List<GUIControl>();
		/// <summary>Whether the last frame's click met a button or toolbar entry.</summary>
		public static bool clicked { get; private set; }

		/// <summary>Host side: the button or toolbar entry showing this text is clicked in the next frame.</summary>
		public static void Click(string text) { click = text; clickTaken = false; }
		/// <summary>Host side: control number N (slider, toggle, text field) takes this value in the next frame.</summary>
		public static void SetValue(int number, string value) { values[number] = value; }

		internal static void BeginFrame() { drawing = new List<GUIControl>(); }
		/// <summary>Each script's OnGUI starts with the identity matrix, white colour and no skin.</summary>
		internal static void BeginScript()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
			skin = null;
		}
		internal static void EndFrame()
		{
			controls = drawing;
			clicked = click != null && clickTaken;
			click = null;
			values.Clear();
		}
		internal static void Reset() { BeginFrame(); EndFrame(); clicked = false; }

		internal static GUIControl Record(string kind, string text, Texture texture = null, Rect rect = default(Rect))
		{
			var c = new GUIControl { number = drawing.Count + 1, kind = kind, text = text ?? string.Empty, texture = texture, rect = rect, matrix = matrix };
			drawing.Add(c);
			return c;
		}
		internal static bool Pressed(string text)
		{
			if (click == null || clickTaken || click != text) return false;
			clickTaken = true;
			return true;
		}
		internal static bool Value(GUIControl c, out string value) { return values.TryGetValue(c.number, out value); }

		public static void Label(Rect position, string text) { Record("label", text, null, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, style?.normal.background, position); }
		public static void Box(Rect position, string text) { Record("box", text, null, position); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", image ? image.name : string.Empty, image, position); }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Record("label", text); }
		public static void Label(Texture image, params GUILayoutOption[] options) { GUI.Record("label", image ? image.name : string.Empty, image); }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Record("box", text); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Record("button", text);
			return GUI.Pressed(text);
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				GUI.Record("toolbar", i == selected ? "[" + texts[i] + "]" : texts[i]);
				if (GUI.Pressed(texts[i])) result = i;
			}
			return result;
		}

		/// <summary>Returns the value the host set for this control, else the one given, kept within the range.</summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			GUIControl c = GUI.Record("slider", value.ToString(CultureInfo.InvariantCulture) + " (" + leftValue + ".." + rightValue + ")");
			if (GUI.Value(c, out string set)) value = float.Parse(set, CultureInfo.InvariantCulture);
			return Mathf.Clamp(value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			GUIControl c = GUI.Record("toggle", text + ": " + value);
			return GUI.Value(c, out string set) ? bool.Parse(set) : value;
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			GUIControl c = GUI.Record("textfield", text);
			return GUI.Value(c, out string set) ? set : text;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			var pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUISkin : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		/// <summary>A named style of the skin; nothing is drawn, so all styles are alike.</summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	/// <summary>A blank texture: nothing is drawn, so its pixels are not kept.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D " + width + "x" + height; }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : GUIElement
	{
		public string text = string.Empty;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	/// <summary>Records what editor gizmos draw; nothing is rendered.</summary>
	public static class Gizmos
	{
		public static readonly List<KeyValuePair<Vector3, float>> spheres = new List<KeyValuePair<Vector3, float>>();
		public static void DrawSphere(Vector3 center, float radius) { spheres.Add(new KeyValuePair<Vector3, float>(center, radius)); }
	}
}
