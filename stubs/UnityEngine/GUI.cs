// Stand-in for Unity's immediate-mode GUI and input: GUI (drawing calls are only recorded; a button is
// pressed when the pointer is released inside it), GUIStyle, GUIContent, and Input, whose keys, mouse and
// touches are set by the host for the coming frame. Input positions count up from the screen's bottom, GUI
// rects down from its top.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text { get; set; }

		public GUIContent() { text = string.Empty; }
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		// Host hooks: the size of a character and of a line of this style's font.
		public float charWidth = 8;
		public float lineHeight = 16;

		public string name { get; set; }
		public float fixedHeight { get; set; }
		public float fixedWidth { get; set; }
		public GUIStyleState normal { get; private set; }
		public GUIStyleState active { get; private set; }

		public GUIStyle()
		{
			normal = new GUIStyleState();
			active = new GUIStyleState();
		}

		// The height of the text wrapped at whole words to the given width.
		public float CalcHeight(GUIContent content, float width)
		{
			int lines = 0;
			foreach (string paragraph in content.text.Split('\n'))
			{
				lines++;
				float x = 0;
				foreach (string word in paragraph.Split(' '))
				{
					float w = (word.Length + 1) * charWidth;
					if (x > 0 && x + w - charWidth > width)
					{
						lines++;
						x = 0;
					}
					x += w;
				}
			}
			return lines * lineHeight;
		}
	}

	public static class GUI
	{
		// What was drawn in the current frame, one line a call.
		public static readonly List<string> drawn = new List<string>();

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			drawn.Add("Button " + position + " " + content.text);
			return Input.pointerReleased && position.Contains(Input.pointerPosition);
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			drawn.Add("Box " + position + " " + content.text);
		}

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			drawn.Add("Toggle " + position + " " + value);
			return value;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("DrawTexture " + position + " " + image.name);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			drawn.Add("DrawTextureWithTexCoords " + position + " " + image.name + " " + texCoords);
		}
	}

	public enum KeyCode { Return, Escape }

	public enum TouchPhase { Began, Moved, Ended }

	// A touch that ends is still there, Ended, in the frame its finger lifts.
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool pointerWasDown;
		internal static Vector2 pointerPosition;

		// Host hooks: the mouse button and touches held during the coming frame.
		public static bool mouseButton;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		// Host hook: the key goes down for the coming frame.
		public static void PressKey(KeyCode key) { keys.Add(key); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static int touchCount { get { return touches.Length; } }

		static bool pointerDown { get { return mouseButton || (touches.Length > 0 && touches[0].phase != TouchPhase.Ended); } }
		internal static bool pointerReleased { get { return pointerWasDown && !pointerDown; } }

		internal static void EndFrame()
		{
			keys.Clear();
			pointerWasDown = pointerDown;
			if (touches.Length > 0) pointerPosition = new Vector2(touches[0].position.x, Screen.height - touches[0].position.y);
			else if (mouseButton) pointerPosition = new Vector2(mousePosition.x, Screen.height - mousePosition.y);
		}
	}
}
