// A plain stand-in of the Unity engine: the immediate-mode GUI. Nothing is rendered; what OnGUI
// draws is recorded, and layout is left out.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin;
		public static int depth;
		/// <summary>
		/// What this frame's OnGUI drew, in order: textures as &lt;name&gt;, buttons as [text],
		/// labels as their text.
		/// </summary>
		public static List<string> drawn = new List<string>();

		public static void DrawTexture (Rect position, Texture image)
		{
			drawn.Add("<" + image.name + ">");
		}
	}

	public class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static void BeginArea (Rect screenRect) { }
		public static void EndArea () { }
		public static void BeginHorizontal () { }
		public static void EndHorizontal () { }
		public static void BeginVertical () { }
		public static void EndVertical () { }
		public static void FlexibleSpace () { }
		public static void EndScrollView () { }

		public static Vector2 BeginScrollView (Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static GUILayoutOption Width (float width)
		{
			return new GUILayoutOption();
		}

		public static void Label (string text)
		{
			GUI.drawn.Add(text);
		}

		/// <summary>
		/// True once, for the button whose text the host clicked.
		/// </summary>
		public static bool Button (string text)
		{
			GUI.drawn.Add("[" + text + "]");
			if (text != Input.clicked)
				return false;
			Input.clicked = null;
			return true;
		}
	}
}
