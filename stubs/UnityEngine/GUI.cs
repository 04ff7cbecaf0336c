// Stand-in for the game engine's immediate-mode GUI: it draws nothing and records each control as text; written from the game's callers.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// The GUI as text. Each frame the engine calls BeginFrame(tap, heldAt) before it runs the OnGUI methods
	/// (and may call BeginOnGUI() before each one, since the engine resets the skin and the GUI transform for
	/// each OnGUI), then reads <see cref="controls"/>. tap: where a tap (touch ended / mouse up) lands in this
	/// frame; heldAt: where a touch or the mouse is held down in this frame; both in GUI coordinates (origin
	/// top-left, y down), or null. A Button or RepeatButton whose on-screen rect (inside any window or scroll
	/// view around it) holds the tap returns true and takes the tap, so no later control gets it; a
	/// RepeatButton is also true while heldAt lies in it. The button that the touch went down on becomes
	/// GUIUtility.hotControl (its index + 1) until a frame with nothing held.
	/// </summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>One control drawn in this frame.</summary>
		public class Control
		{
			public int index;
			public string kind;			// "button", "repeat", "label", "box", "texture", "window", "scroll"
			public Rect rect;			// on screen, after window/scroll offsets and the GUI transform
			public string text;
			public string background;	// name of the texture drawn or of the style's normal.background

			public override string ToString()
			{
				string s = "#" + index + " " + kind + " [" + N(rect.x) + "," + N(rect.y) + " " + N(rect.width) + "x" + N(rect.height) + "]";
				if (!string.IsNullOrEmpty(text)) s += " \"" + text.Replace("\r", "").Replace("\n", "\\n") + "\"";
				if (background != null) s += " bg=" + background;
				return s;
			}

			static string N(float f) { return ((int)Math.Round(f)).ToString(CultureInfo.InvariantCulture); }
		}

		/// <summary>The controls drawn in the current frame, in draw order.</summary>
		public static List<Control> controls = new List<Control>();

		static Vector2? tap, heldAt;
		static int down;	// the button (index + 1) that the touch went down on
		// GUI transform: screen = (local + offset) * scale + shift; offset is the origin of the window or scroll view drawn in.
		static Vector2 scale = new Vector2(1, 1), shift, offset;
		static Rect? clip;	// on-screen area of the windows and scroll views around, taps outside it reach nothing
		static readonly Stack<KeyValuePair<Vector2, Rect?>> groups = new Stack<KeyValuePair<Vector2, Rect?>>();
		static GUISkin current, defaultSkin;

		public static GUISkin skin
		{
			get { return current ?? defaultSkin ?? (defaultSkin = new GUISkin()); }
			set { current = value; }
		}

		public static Color color { get; set; } = Color.white;

		public static void BeginFrame(Vector2? tapAt, Vector2? heldPoint)
		{
			controls = new List<Control>();
			tap = tapAt;
			heldAt = heldPoint;
			if (heldAt == null) GUIUtility.hotControl = 0;
			if (Input.began) down = 0;
			BeginOnGUI();
		}

		public static void BeginOnGUI()
		{
			current = null;
			scale = new Vector2(1, 1);
			shift = offset = new Vector2(0, 0);
			clip = null;
			groups.Clear();
		}

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }

		public static bool Button(Rect position, string text, GUIStyle style) { return Press(Add("button", position, text, Bg(style)), false); }

		public static bool RepeatButton(Rect position, string text, GUIStyle style) { return Press(Add("repeat", position, text, Bg(style)), true); }

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }

		public static void Label(Rect position, string text, GUIStyle style) { Add("label", position, text, Bg(style)); }

		public static void Box(Rect position, string text) { Box(position, text, skin.box); }

		public static void Box(Rect position, string text, GUIStyle style) { Add("box", position, text, Bg(style)); }

		public static void Box(Rect position, Texture image, GUIStyle style) { Add("box", position, null, Name(image) ?? Bg(style)); }

		public static void DrawTexture(Rect position, Texture image) { Add("texture", position, null, Name(image)); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

		/// <summary>Records the window, then runs func with the window's top-left as the origin of what it draws.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Add("window", clientRect, text, Bg(style));
			Enter(clientRect, new Vector2(clientRect.x, clientRect.y));
			func(id);
			Leave();
			return clientRect;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			// As the engine does, the view never scrolls past its content.
			scrollPosition = new Vector2(Mathf.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width)),
				Mathf.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height)));
			Add("scroll", position, null, null);
			Enter(position, new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() { Leave(); }

		internal static void ScaleAroundPivot(Vector2 by, Vector2 pivot)
		{
			scale = new Vector2(scale.x * by.x, scale.y * by.y);
			shift = new Vector2(pivot.x + by.x * (shift.x - pivot.x), pivot.y + by.y * (shift.y - pivot.y));
		}

		static Rect OnScreen(Rect r)
		{
			return new Rect((r.x + offset.x) * scale.x + shift.x, (r.y + offset.y) * scale.y + shift.y, r.width * scale.x, r.height * scale.y);
		}

		static Control Add(string kind, Rect position, string text, string background)
		{
			Control c = new Control { index = controls.Count, kind = kind, rect = OnScreen(position), text = text, background = background };
			controls.Add(c);
			return c;
		}

		static bool Press(Control c, bool repeat)
		{
			bool held = In(c.rect, heldAt);
			if (held && Input.began) down = c.index + 1;
			if (heldAt != null && down == c.index + 1) GUIUtility.hotControl = down;
			// As the engine does, a release clicks only the button that the touch went down on (a lone tap has no press).
			if (In(c.rect, tap) && (Input.downPoint == null || down == c.index + 1)) { tap = null; return true; }
			return repeat && held;
		}

		static bool In(Rect r, Vector2? p)
		{
			return p != null && r.Contains(p.Value) && (clip == null || clip.Value.Contains(p.Value));
		}

		static void Enter(Rect area, Vector2 origin)
		{
			groups.Push(new KeyValuePair<Vector2, Rect?>(offset, clip));
			Rect a = OnScreen(area);
			if (clip != null)
			{
				Rect c = clip.Value;
				float x = Math.Max(a.x, c.x), y = Math.Max(a.y, c.y);
				a = new Rect(x, y, Math.Max(0, Math.Min(a.x + a.width, c.x + c.width) - x), Math.Max(0, Math.Min(a.y + a.height, c.y + c.height) - y));
			}
			clip = a;
			offset = new Vector2(offset.x + origin.x, offset.y + origin.y);
		}

		static void Leave()
		{
			KeyValuePair<Vector2, Rect?> g = groups.Pop();
			offset = g.Key;
			clip = g.Value;
		}

		static string Name(Texture t) { return t == null ? null : t.name; }

		static string Bg(GUIStyle s) { return s == null ? null : Name(s.normal.background); }
	}

	/// <summary>The look of a control; only what the game sets is kept.</summary>
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public bool wordWrap;
		public Font font;

		/// <summary>A plain size: 0.6 of the font size a character wide, 1.2 of it high (font size 14 when 0).</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize == 0 ? 14 : fontSize;
			return new Vector2(0.6f * size * (content.text == null ? 0 : content.text.Length), size * 1.2f);
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	/// <summary>A set of styles; a new skin has fresh styles.</summary>
	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), window = new GUIStyle();
		public Font font;
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public static class GUIUtility
	{
		/// <summary>Nonzero while a touch is held on a button (set by GUI).</summary>
		public static int hotControl { get; set; }

		/// <summary>Scales what is drawn after it about pivot, until the next frame (or OnGUI).</summary>
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { GUI.ScaleAroundPivot(scale, pivotPoint); }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
}
