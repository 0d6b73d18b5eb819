// Engine stand-in (UnityEngine immediate-mode GUI): nothing is drawn; every call records its kind, its
// rect on the screen and its text or texture name, and buttons and fields answer the touches. The
// engine is not on this machine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public class Control
		{
			public string kind, text;
			public Rect rect;
			public override string ToString() { return kind + " (" + rect.x + "," + rect.y + "," + rect.width + "," + rect.height + ") " + text; }
		}

		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);
		// The controls drawn in the last frame, in order.
		public static List<Control> drawn = new List<Control>();
		static Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static bool down, ended, clickUsed;
		static Vector2 pressedAt, touchAt;
		static Rect focused = new Rect(-1, -1, 0, 0);
		static string typed;

		internal static void Reset() { drawn.Clear(); down = ended = false; focused = new Rect(-1, -1, 0, 0); typed = null; }

		internal static void BeginFrame()
		{
			drawn.Clear();
			groups.Clear();
			offset = new Vector2(0, 0);
			clickUsed = false;
		}

		// Touch positions come bottom-left based; the GUI's y runs from the top.
		internal static void TouchChanged(Touch first, bool any)
		{
			ended = any && first.phase == TouchPhase.Ended;
			down = any && !ended;
			touchAt = new Vector2(first.position.x, Screen.height - first.position.y);
			if (any && first.phase == TouchPhase.Began) pressedAt = touchAt;
		}

		// Not an engine call: the player's typed text, taken by the focused field.
		public static void Type(string text) { typed = text; }

		static Rect Record(string kind, Rect rect, string text)
		{
			Rect screen = new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
			drawn.Add(new Control { kind = kind, rect = screen, text = text });
			return screen;
		}
		static string Name(Texture t) { return t == null ? "" : t.name; }

		public static void Label(Rect rect, string text) { Record("Label", rect, text); }
		public static void Box(Rect rect, string text) { Record("Box", rect, text); }
		public static void DrawTexture(Rect rect, Texture image) { Record("Texture", rect, Name(image)); }

		// True in the frame in which a touch that began inside it ends inside it; the first button
		// drawn there takes the click.
		public static bool Button(Rect rect, string text) { return Clicked(Record("Button", rect, text)); }
		public static bool Button(Rect rect, Texture image) { return Clicked(Record("Button", rect, Name(image))); }
		static bool Clicked(Rect screen)
		{
			if (!ended || clickUsed || !screen.Contains(pressedAt) || !screen.Contains(touchAt)) return false;
			clickUsed = true;
			return true;
		}

		public static string TextField(Rect rect, string text, int maxLength)
		{
			string value = Field("TextField", rect, text);
			return value.Length > maxLength ? value.Substring(0, maxLength) : value;
		}
		public static string TextArea(Rect rect, string text) { return Field("TextArea", rect, text); }
		static string Field(string kind, Rect rect, string text)
		{
			Rect screen = Record(kind, rect, text);
			if (down && screen.Contains(touchAt)) focused = screen;
			if (typed == null || !Same(screen, focused)) return text;
			text = typed;
			typed = null;
			drawn[drawn.Count - 1].text = text;
			return text;
		}
		static bool Same(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }

		// Moves to the pressed x while a touch is down inside it.
		public static float HorizontalScrollbar(Rect rect, float value, float size, float leftValue, float rightValue)
		{
			Rect screen = Record("Scrollbar", rect, value.ToString());
			if (down && screen.Contains(touchAt))
				value = Mathf.Clamp(leftValue + (touchAt.x - screen.x) / screen.width * (rightValue - leftValue), leftValue, rightValue);
			return value;
		}

		public static void BeginGroup(Rect rect)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + rect.x, offset.y + rect.y);
		}
		public static void EndGroup() { offset = groups.Pop(); }
	}
}
