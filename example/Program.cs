// The start of the game here: it does the engine's part. It builds a scene's objects with the
// scripts wired as the scene wires them, calls Start, then reads commands from standard input, one
// a line, and runs frames (README.md lists the commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static partial class Program
{
	/// <summary>
	/// Name of the loaded scene. Only Load sets it, after the scene is known to exist, and Show
	/// prints it.
	/// </summary>
	static string scene;
	/// <summary>
	/// Touch commands gather here between frames. Frame hands them to Input.touches and then clears
	/// the list, so each touch lasts exactly one frame.
	/// </summary>
	static List<Touch> touches = new List<Touch>();
	/// <summary>
	/// The pending click in GUI pixels from the top left, or null. At most one click counts per
	/// frame, because a later click command replaces an earlier one.
	/// </summary>
	static Vector2? click;
	/// <summary>
	/// The GUI object the last click landed on. Mouse compares against it to send exit and enter
	/// messages, and Load resets it because the old scene's objects are gone.
	/// </summary>
	static GameObject hovered;

	/// <summary>
	/// A word missing from this table throws KeyNotFoundException, which Execute reports as a bad
	/// command. "desktop" maps to the same platform that Run starts with.
	/// </summary>
	static Dictionary<string, RuntimePlatform> platforms = new Dictionary<string, RuntimePlatform>
	{
		{ "android", RuntimePlatform.Android },
		{ "iphone", RuntimePlatform.IPhonePlayer },
		{ "desktop", RuntimePlatform.LinuxPlayer }
	};

	public static void Main(string[] args)
	{
		// With no argument the main menu loads, and commands are read from standard input.
		Run(args.Length > 0 ? args[0] : "mainMenu", Console.In);
	}

	/// <summary>Starts as a new run of the game would: no prefs, desktop, a 768x1024 screen.</summary>
	public static void Run(string sceneName, TextReader commands)
	{
		// Number parsing and Show's output both rely on a dot as the decimal point, whatever the
		// machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// These statics outlive a run within one process, so a second Run starts from the same
		// prefs, time, platform, screen, axes and tilt as the first.
		PlayerPrefs.values.Clear();
		Time.timeScale = 1;
		Time.time = 0;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 768;
		Screen.height = 1024;
		Input.axes.Clear();
		Input.acceleration = Vector3.zero;
		// Load comes before any command, so every script's Start has run before the first frame.
		Load(sceneName);
		Execute(commands);
	}

	public static void Load(string sceneName)
	{
		// An unknown name leaves the current scene untouched. On the first Run this means no
		// objects and a null scene, yet the commands still run.
		if (!scenes.ContainsKey(sceneName))
		{
			Console.WriteLine("no scene " + sceneName);
			return;
		}
		// The old scene's objects and coroutines go first. levelToLoad is reset so a pending
		// request is not loaded a second time.
		GameObject.all.Clear();
		MonoBehaviour.ClearCoroutines();
		Application.levelToLoad = null;
		hovered = null;
		scene = sceneName;
		// Building the scene adds objects to GameObject.all. AddComponent runs each script's Awake
		// at once, before the builder wires its fields.
		scenes[sceneName]();
		// Start goes out only after the whole scene exists, so any script can find any other
		// object from Start.
		Each("Start");
	}

	public static void Execute(TextReader commands)
	{
		string line;
		while ((line = commands.ReadLine()) != null)
		{
			// Repeated spaces are harmless. A blank line gives zero words and is skipped without a
			// message.
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			// Parse errors, missing words and unknown objects are reported and reading goes on.
			// Errors thrown inside a script reach it through reflection as
			// TargetInvocationException, which the filter lets through, so they end the run.
			try
			{
				if (words.Length > 0 && !Command(words))
					Console.WriteLine("unknown command: " + line);
			}
			catch (Exception e) when (!(e is TargetInvocationException))
			{
				Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
		}
	}

	/// <summary>
	/// Missing words throw IndexOutOfRangeException, which Execute reports. Touch, click and key
	/// commands only store state that the next Frame consumes.
	/// </summary>
	static bool Command(string[] w)
	{
		switch (w[0])
		{
			case "frames":
				// For example, "frames 60" advances one second of game time at timeScale 1. A
				// count of zero or less runs no frame.
				for (int n = int.Parse(w[1]); n > 0; n--)
					Frame();
				return true;
			case "axis":
				// An axis keeps its value across frames until it is set again, unlike keys.
				Input.axes[w[1]] = Number(w[2]);
				return true;
			case "key":
				// For example, "key space down" adds "space" to keysDown for the next frame only.
				// A third word other than down or up throws KeyNotFoundException.
				new Dictionary<string, HashSet<string>> { { "down", Input.keysDown }, { "up", Input.keysUp } }[w[2]].Add(w[1]);
				return true;
			case "tilt":
				Input.acceleration = new Vector3(Number(w[1]), 0, 0);
				return true;
			case "touch":
				// The phase is parsed ignoring case, so "touch began 100 200" gives
				// TouchPhase.Began at (100, 200).
				touches.Add(new Touch { phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[1], true), position = new Vector2(Number(w[2]), Number(w[3])) });
				return true;
			case "click":
				click = new Vector2(Number(w[1]), Number(w[2]));
				return true;
			case "platform":
				Application.platform = platforms[w[1]];
				return true;
			case "screen":
				Screen.width = int.Parse(w[1]);
				Screen.height = int.Parse(w[2]);
				return true;
			case "send":
				// The method is called at once, outside any frame. Named can also return an
				// inactive object.
				Named(w[1]).SendMessage(w[2]);
				return true;
			case "collide":
				// Tagged may create the other object. If it does, the object stays in the scene.
				Named(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = Tagged(w[2]) });
				return true;
			case "trigger":
				Named(w[1]).SendMessage("OnTriggerEnter", Tagged(w[2]).GetComponent<Collider>());
				return true;
			case "velocity":
				// A body's position moves by this velocity during each following frame.
				Named(w[1]).GetComponent<Rigidbody>().velocity = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				return true;
			case "rpm":
				Named(w[1]).GetComponent<WheelCollider>().rpm = Number(w[2]);
				return true;
			case "move":
				Named(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				return true;
			case "load":
				// A load mid-session keeps PlayerPrefs and input state, unlike Run.
				Load(w[1]);
				return true;
			case "show":
				Show();
				return true;
		}
		return false;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Returns the first object in creation order with this name, active or not. The throw turns a
	/// wrong name into a reported bad command.
	/// </summary>
	static GameObject Named(string name)
	{
		GameObject found = GameObject.all.Find(go => go.name == name);
		if (found == null)
			throw new ArgumentException("no object " + name);
		return found;
	}

	/// <summary>A scene object with the tag, or a new one named after it.</summary>
	static GameObject Tagged(string tag)
	{
		// Only active objects match. A new object joins GameObject.all without ever receiving
		// Start, but it gets every later frame message. Its Collider, if added here, has zero
		// size.
		GameObject found = GameObject.all.Find(go => go.active && go.tag == tag);
		if (found == null)
		{
			found = new GameObject(tag);
			found.tag = tag;
		}
		if (found.GetComponent<Collider>() == null)
			found.AddComponent<Collider>();
		return found;
	}

	/// <summary>One frame of 1/60 s of game time, scaled by timeScale.</summary>
	static void Frame()
	{
		// At timeScale 1, deltaTime is 1/60, about 0.0167. At 0 game time stands still, so
		// WaitForSeconds waits never end.
		Time.deltaTime = Time.timeScale / 60;
		Time.time += Time.deltaTime;
		// The touches are copied before any script runs, so touchCount sees them all frame.
		Input.touches = touches.ToArray();
		GUI.click = click;
		// GUIElement rects count from the bottom left, so y is flipped. On a 1024-pixel-high
		// screen a click at y 100 becomes 924.
		if (click != null)
			Mouse(new Vector2(click.Value.x, Screen.height - click.Value.y));
		// Bodies are collected before FixedUpdate, so a body added during this frame does not move
		// until the next frame.
		List<Rigidbody> bodies = GameObject.all.Select(go => go.GetComponent<Rigidbody>()).Where(body => body != null).ToList();
		// Clearing here leaves Show listing only the last frame's AddForceAtPosition calls. The
		// forces are recorded but never change velocity.
		bodies.ForEach(body => body.forces.Clear());
		Each("FixedUpdate");
		bodies.ForEach(body => body.transform.position += body.velocity * Time.deltaTime);
		// The order of steps is FixedUpdate, then movement, then Update, then coroutines, then
		// OnGUI, then the input is cleared.
		Each("Update");
		MonoBehaviour.RunCoroutines();
		Each("OnGUI");
		touches.Clear();
		click = null;
		GUI.click = null;
		Input.keysDown.Clear();
		Input.keysUp.Clear();
		// The load waits until every script has finished the frame. Load then clears levelToLoad.
		if (Application.levelToLoad != null)
			Load(Application.levelToLoad);
	}

	/// <summary>The mouse moves to the click and is released there, over a GUI element or not.</summary>
	static void Mouse(Vector2 point)
	{
		// Picks the first active object in creation order whose GUIElement rect holds the point.
		GameObject under = GameObject.all.Find(go => go.active && go.GetComponent<GUIElement>() != null && go.GetComponent<GUIElement>().HitTest(point));
		if (under != hovered)
		{
			if (hovered != null)
				hovered.SendMessage("OnMouseExit");
			if (under != null)
				under.SendMessage("OnMouseEnter");
			hovered = under;
		}
		// OnMouseUp goes to the element under each click, with no OnMouseDown before it.
		if (under != null)
			under.SendMessage("OnMouseUp");
	}

	static void Each(string message)
	{
		// The snapshot lets scripts create objects during the message. Those new objects wait
		// until the next call. Activity is checked as each object is reached, so an object
		// deactivated earlier in the loop is skipped.
		foreach (GameObject go in GameObject.all.ToArray())
		{
			if (go.active)
				go.SendMessage(message);
		}
	}

	static void Show()
	{
		Console.WriteLine("timeScale " + Text(Time.timeScale) + " scene " + scene);
		// Prefs print in key order, because the dictionary is sorted.
		Console.WriteLine("prefs" + string.Concat(PlayerPrefs.values.Select(pref => " " + pref.Key + "=" + pref.Value)));
		foreach (GameObject go in GameObject.all.Where(go => go.active))
		{
			StringBuilder line = new StringBuilder(go.name + " at " + go.transform.position);
			// Scale is printed only when it differs from (1, 1, 1).
			if (go.transform.localScale.x != 1 || go.transform.localScale.y != 1 || go.transform.localScale.z != 1)
				line.Append(" scale " + go.transform.localScale);
			// Components print in the order they were added. Transforms and plain Colliders match
			// no branch and print nothing.
			foreach (Component c in go.components)
			{
				if (c is GUIText)
					line.Append(" text \"" + ((GUIText)c).text + "\"");
				else if (c is GUITexture)
					line.Append(" texture " + Name(((GUITexture)c).texture));
				else if (c is AudioSource)
				{
					AudioSource audio = (AudioSource)c;
					line.Append(" audio playing " + audio.isPlaying + " volume " + Text(audio.volume) + " pitch " + Text(audio.pitch)
						+ " oneshots " + audio.oneShots + " last " + Name(audio.lastOneShot) + " at " + Text(audio.lastOneShotVolume));
				}
				else if (c is WheelCollider)
				{
					WheelCollider wheel = (WheelCollider)c;
					line.Append(" wheel motor " + Text(wheel.motorTorque) + " brake " + Text(wheel.brakeTorque) + " steer " + Text(wheel.steerAngle));
				}
				else if (c is Light)
					line.Append(" light " + Text(((Light)c).intensity));
				else if (c is Rigidbody)
				{
					Rigidbody body = (Rigidbody)c;
					line.Append(" velocity " + body.velocity + " drag " + Text(body.drag) + " force" + string.Concat(body.forces.Select(f => " " + f)));
				}
				else if (c is MonoBehaviour)
					line.Append(" " + c.GetType().Name + " {" + Fields(c) + " }");
			}
			Console.WriteLine(line);
		}
	}

	/// <summary>The script's public fields of plain values, static ones too.</summary>
	static string Fields(Component script)
	{
		// References such as Transforms or arrays are skipped. Static fields are read with a null
		// target.
		return string.Concat(script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.Where(f => f.FieldType.IsValueType || f.FieldType == typeof(string))
			.Select(f => " " + f.Name + " " + Text(f.GetValue(f.IsStatic ? null : script))));
	}

	static string Text(object value)
	{
		// Floats use the same text form as Vector3, so scalars and vectors read alike.
		return value is float ? Vector3.Text((float)value) : Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	static string Name(UnityEngine.Object thing)
	{
		// Unset textures and clips show as "none".
		return thing == null ? "none" : thing.name;
	}
}
