// A plain stand-in of the Unity engine: the frame loop, time, screen and input. The host builds
// the objects, sets the input and calls Engine.Frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		internal static List<MovieTexture> movies = new List<MovieTexture>();
		static Component held;

		internal static List<T> Components<T> ()
		{
			return objects.SelectMany(gameObject => gameObject.components).OfType<T>().ToList();
		}

		/// <summary>
		/// Switches off every script of the scene and forgets it, so that a new scene can be built.
		/// </summary>
		public static void Clear ()
		{
			foreach (MonoBehaviour behaviour in Components<MonoBehaviour>())
				behaviour.enabled = false;
			objects.Clear();
			movies.Clear();
			held = null;
			Camera.main = null;
			Input.Clear();
			Application.hasQuit = false;
		}

		/// <summary>
		/// One frame of Time.deltaTime: Start, the mouse messages, Update, sound and movies, then
		/// OnGUI, which records what it draws in GUI.drawn.
		/// </summary>
		public static void Frame ()
		{
			List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.enabled && !behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			Mouse();
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.enabled && behaviour.started)
					behaviour.Call("Update");
			foreach (AudioSource source in Components<AudioSource>())
				source.Advance();
			foreach (MovieTexture movie in movies)
				movie.Advance();
			GUI.drawn.Clear();
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.enabled && behaviour.started)
					behaviour.Call("OnGUI");
			Input.EndFrame();
		}

		/// <summary>
		/// A left press sends OnMouseDown to the nearest box under the pointer, then OnMouseDrag
		/// each frame while held, and OnMouseUp on release.
		/// </summary>
		static void Mouse ()
		{
			if (Input.GetMouseButtonDown(0) && Camera.main != null)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				float nearest = float.MaxValue, distance;
				held = null;
				foreach (BoxCollider box in Components<BoxCollider>())
					if (box.Raycast(ray, out distance) && distance < nearest)
					{
						nearest = distance;
						held = box;
					}
				if (held != null)
					held.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			else if (held != null && Input.GetMouseButton(0))
				held.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			else if (held != null)
			{
				held.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				held = null;
			}
		}
	}

	public static class Time
	{
		public const float deltaTime = 0.02f;
	}

	public static class Screen
	{
		public const int width = 1280;
		public const int height = 720;
	}

	public static class Application
	{
		public static bool hasQuit;

		public static void Quit ()
		{
			hasQuit = true;
		}
	}

	public enum KeyCode
	{
		W, A, S, D, V, Escape, LeftControl, LeftShift, LeftAlt, Mouse0, Mouse1
	}

	public static class Input
	{
		/// <summary>
		/// Screen pixels, 0 0 at the bottom left.
		/// </summary>
		public static Vector3 mousePosition;
		/// <summary>
		/// The button text that the host clicks; the first GUILayout.Button that shows it this
		/// frame returns true.
		/// </summary>
		public static string clicked;
		static HashSet<KeyCode> held = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static void Press (KeyCode key)
		{
			held.Add(key);
			down.Add(key);
		}

		public static void Release (KeyCode key)
		{
			held.Remove(key);
		}

		public static bool GetKey (KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetMouseButton (int button)
		{
			return GetKey(KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonDown (int button)
		{
			return GetKeyDown(KeyCode.Mouse0 + button);
		}

		internal static void EndFrame ()
		{
			down.Clear();
			clicked = null;
		}

		internal static void Clear ()
		{
			EndFrame();
			held.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
