/*
 * Builds a scene of game objects with their components and inspector values, then drives it from
 * typed commands. Build empties the engine and creates the camera, cloak, ending, game controller,
 * voice, two lamps and two papers. Scripts passed through Off are neither started nor updated
 * until something enables them. Command turns one line into mouse, key or click input and runs one
 * Frame, or several for wait. Frame prints the GUI record only when it differs from the last one
 * printed.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the objects that the scripts expect, with their inspector values,
/// and runs frames on typed commands.
/// </summary>
public static class Game
{
	/// <summary>
	/// The GUI line last printed. Build sets it to null, so the first frame of a new scene prints
	/// even an empty record, since "" differs from null.
	/// </summary>
	static string shown;

	public static void Build ()
	{
		Engine.Clear();
		shown = null;
		Vector3 view = new Vector3(45, 0, 0);
		GameObject camera = Add("Main Camera", new Vector3(0, 0.4f, -0.4f), view);
		camera.AddComponent<Camera>();
		// AddComponent has already run Awake and OnEnable. Off then disables the script, so its
		// OnDisable runs and the engine skips its Start until it is enabled again.
		Head head = Off(camera.AddComponent<Head>());
		Add("PaperViewpoint", new Vector3(0, 0.19f, -0.19f), view).AddComponent<PaperViewpoint>();

		GameObject cloak = Add("Cloak", new Vector3(0, -0.15f, 0.2f), Vector3.zero);
		cloak.AddComponent<AudioSource>();
		Splash splash = cloak.AddComponent<Splash>();
		splash.texture = new Texture2D { name = "Title" };
		splash.movie = new MovieTexture { name = "IntroMovie", audioClip = Clip("Intro") };
		splash.villian = Clip("Villain");
		IntroCloak intro = Off(cloak.AddComponent<IntroCloak>());
		intro.head = head;
		intro.speed = 2;
		intro.revealTime = 3;

		GameObject ending = Add("Ending", new Vector3(0, 0.5f, 0.2f), Vector3.zero);
		ending.AddComponent<AudioSource>();
		Ending end = ending.AddComponent<Ending>();
		end.ending = Clip("Ending");
		end.splash = new Texture2D { name = "EndingSplash" };

		GameObject game = Add("Game", Vector3.zero, Vector3.zero);
		game.AddComponent<Variables>();
		Off(game.AddComponent<DialoguePlayer>()).startLabel = "Script/start";
		Off(game.AddComponent<DialogueMenu>());
		game.AddComponent<Quit>();
		Add("Voice", new Vector3(0, 0.3f, 0.5f), Vector3.zero).AddComponent<SoundSource>();

		GameObject lamp = Add("Lamp", new Vector3(0.3f, 0.5f, 0.3f), Vector3.zero);
		lamp.AddComponent<Light>();
		lamp.AddComponent<AudioSource>();
		Blinking blinking = lamp.AddComponent<Blinking>();
		blinking.blinkSound = Clip("Blink");
		blinking.speed = 5;
		blinking.multiplier = 0.5f;
		blinking.timeToBlink = 2;
		GameObject healthLamp = Add("HealthLamp", new Vector3(-0.5f, 0.1f, 0.3f), Vector3.zero);
		healthLamp.AddComponent<Light>();
		healthLamp.AddComponent<HealthMeter>().levels = new[] { new Color(1, 0, 0), new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 1, 0) };

		Paper("PaperBattery", -0.2f);
		Paper("PaperFlashlight", 0.2f);
	}

	static GameObject Add (string name, Vector3 position, Vector3 rotation)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		gameObject.transform.eulerAngles = rotation;
		return gameObject;
	}

	static T Off<T> (T behaviour) where T: MonoBehaviour
	{
		behaviour.enabled = false;
		return behaviour;
	}

	static AudioClip Clip (string name)
	{
		// Null when the Resources folder has no such sound.
		return Resources.Load(name, typeof(AudioClip)) as AudioClip;
	}

	/// <summary>
	/// A sheet lying on the table, centred at x, 0, 0.
	/// </summary>
	static void Paper (string name, float x)
	{
		GameObject paper = Add(name, new Vector3(x, 0, 0), Vector3.zero);
		paper.AddComponent<BoxCollider>().size = new Vector3(0.21f, 0.297f, 0.001f);
		paper.AddComponent<AudioSource>();
		Draggable draggable = paper.AddComponent<Draggable>();
		draggable.pickSound = Clip("Pick");
		draggable.putDownSound = Clip("PutDown");
		paper.AddComponent<PaperRegister>();
	}

	/// <summary>
	/// Runs one typed command; mouse, press, release and click each run one frame.
	/// </summary>
	public static void Command (string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		string[] point = argument.Split(' ');
		float x, y;
		KeyCode key;
		switch (words[0])
		{
			// Seconds become whole frames of Time.deltaTime: "wait 0.5" is 0.5 / 0.02 = 25 frames,
			// and a negative or very small value runs none. Returning here skips the trailing
			// Frame.
			case "wait" when float.TryParse(argument, CultureInfo.InvariantCulture, out x):
				for (int frames = (int)Math.Round(x / Time.deltaTime); frames > 0; frames--)
					Frame();
				return;
			// Screen pixels from the bottom left; "640 360" is the centre of the 1280 by 720
			// screen.
			case "mouse" when point.Length == 2 && float.TryParse(point[0], CultureInfo.InvariantCulture, out x) && float.TryParse(point[1], CultureInfo.InvariantCulture, out y):
				Input.mousePosition = new Vector3(x, y, 0);
				break;
			case "press" when Enum.TryParse(argument, out key):
				Input.Press(key);
				break;
			case "release" when Enum.TryParse(argument, out key):
				Input.Release(key);
				break;
			// Input.clicked lasts one frame: the first button with that text consumes it, and
			// Input.EndFrame clears it otherwise.
			case "click" when argument != "":
				Input.clicked = argument;
				break;
			case "show":
				foreach (GameObject gameObject in Engine.objects)
				{
					Light light = gameObject.GetComponent<Light>();
					Console.WriteLine(gameObject.name + " at " + gameObject.transform.position + " turned " + gameObject.transform.eulerAngles
						+ (light == null ? "" : string.Format(CultureInfo.InvariantCulture, ", light {0:0.###} {1}", light.intensity, light.color)));
				}
				return;
			case "":
				return;
			// Commands whose argument fails to parse also land here, since their guarded cases do
			// not match.
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		// One frame per input command keeps a press and its release in separate frames, so
		// GetKeyDown and GetMouseButtonDown see the press.
		Frame();
	}

	/// <summary>
	/// One frame; prints what the GUI shows when it changes, and quit when the game quits.
	/// </summary>
	static void Frame ()
	{
		// Once the game has quit, further frames are skipped, so later waits print nothing.
		if (Application.hasQuit)
			return;
		Engine.Frame();
		string now = string.Join(" | ", GUI.drawn);
		if (now != shown)
			Console.WriteLine("GUI: " + (shown = now));
		// Checked again after the frame, so "quit" prints once, on the frame that quit.
		if (Application.hasQuit)
			Console.WriteLine("quit");
	}
}
