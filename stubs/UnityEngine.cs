// Stand-in for the Unity engine (UnityEngine), part 1: objects, components, coroutines, input,
// physics queries, GUI and player prefs, with only the members that src/ and the example use.
// There is no physics and no rendering: velocities, wheel rpm, collisions and input are set from
// outside, by the example (example/), which does the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in GameObject.all)
			{
				Component found = go.active ? go.components.Find(type.IsInstanceOfType) : null;
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class GameObject : Object
	{
		/// <summary>Every object of the loaded scene, in the order they were made.</summary>
		public static List<GameObject> all = new List<GameObject>();

		public List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public static GameObject Find(string name)
		{
			return all.Find(go => go.active && go.name == name);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Finds the class by name in any loaded assembly.</summary>
		public Component AddComponent(string className)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(className);
				if (type != null && typeof(Component).IsAssignableFrom(type))
					return AddComponent(type);
			}
			return null;
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				((MonoBehaviour)component).Receive("Awake", null);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>Calls the method, public or not, on every script of the object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour)
					((MonoBehaviour)component).Receive(methodName, value);
			}
		}

		/// <summary>Objects have no children here, so only this one changes.</summary>
		public void SetActiveRecursively(bool state)
		{
			active = state;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}
	}

	/// <summary>Objects have no parents here, so local and world places are the same.</summary>
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Quaternion.Inverse(rotation) * (point - position);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Component
	{
		class Routine
		{
			public IEnumerator steps;
			public float resumeAt;
		}

		static List<Routine> routines = new List<Routine>();

		internal void Receive(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			object result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
			if (result is IEnumerator)
				StartCoroutine((IEnumerator)result);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		/// <summary>Runs the coroutine to its first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Resume(new Routine { steps = routine });
		}

		public void StartCoroutine_Auto(IEnumerator routine)
		{
			StartCoroutine(routine);
		}

		static void Resume(Routine routine)
		{
			if (!routine.steps.MoveNext())
				return;
			WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
			routine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add(routine);
		}

		/// <summary>Engine side: resumes each coroutine whose wait is over in scaled game time.</summary>
		public static void RunCoroutines()
		{
			List<Routine> due = routines.FindAll(r => r.resumeAt <= Time.time + 0.0001f);
			routines.RemoveAll(due.Contains);
			foreach (Routine routine in due)
				Resume(routine);
		}

		/// <summary>Engine side: a scene load ends every coroutine.</summary>
		public static void ClearCoroutines()
		{
			routines.Clear();
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		/// <summary>Scaled game time, which the example advances each frame.</summary>
		public static float time;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(Convert.ToString(message, CultureInfo.InvariantCulture));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public float drag;
		/// <summary>The forces of this step, which the example clears before each step.</summary>
		public List<Vector3> forces = new List<Vector3>();

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			forces.Add(force);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying;
		public AudioClip lastOneShot;
		public float lastOneShotVolume;
		public int oneShots;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			lastOneShot = clip;
			lastOneShotVolume = volumeScale;
			oneShots++;
		}
	}

	public class Collider : Component
	{
		/// <summary>The collider is an axis-aligned box of this size around the object's position.</summary>
		public Vector3 size;
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public float rpm;
		public float radius = 0.5f;
		public float suspensionDistance = 0.1f;

		/// <summary>A ray straight down from the wheel over its radius and suspension.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit ground;
			bool grounded = Physics.Raycast(transform.position, -Vector3.up, out ground, radius + suspensionDistance);
			hit = new WheelHit { point = ground.point };
			return grounded;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public override string ToString()
		{
			return collider == null ? "nothing" : collider.gameObject.name + " at " + Vector3.Text(distance);
		}
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest box along the ray; a box that holds the origin is skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			foreach (GameObject go in GameObject.all)
			{
				Collider box = go.active ? go.GetComponent<Collider>() : null;
				if (box == null)
					continue;
				Vector3 min = go.transform.position - box.size / 2;
				Vector3 max = go.transform.position + box.size / 2;
				float near = 0;
				float far = distance;
				bool inside = true;
				for (int axis = 0; axis < 3; axis++)
				{
					inside &= origin[axis] >= min[axis] && origin[axis] <= max[axis];
					if (direction[axis] == 0)
					{
						if (origin[axis] < min[axis] || origin[axis] > max[axis])
							far = -1;
						continue;
					}
					float toMin = (min[axis] - origin[axis]) / direction[axis];
					float toMax = (max[axis] - origin[axis]) / direction[axis];
					near = Math.Max(near, Math.Min(toMin, toMax));
					far = Math.Min(far, Math.Max(toMin, toMax));
				}
				if (inside || near > far || (hitInfo.collider != null && near >= hitInfo.distance))
					continue;
				hitInfo = new RaycastHit { point = origin + direction * near, distance = near, collider = box };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Component
	{
		public float fieldOfView = 60;

		/// <summary>The camera of the first active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.all.Find(o => o.active && o.tag == "MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>A plain perspective projection: 0..1 across the screen, z the depth.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			float height = local.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			float width = height * Screen.width / Screen.height;
			return new Vector3(0.5f + local.x / width / 2, 0.5f + local.y / height / 2, local.z);
		}
	}

	public class Light : Component
	{
		public float intensity = 1;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class GUIElement : Component
	{
		/// <summary>The element's rect in screen pixels from the bottom left.</summary>
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			return pixelInset.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
	}

	public class GUIText : GUIElement
	{
		public string text;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	/// <summary>Draws nothing; Button and Toggle answer the frame's click.</summary>
	public static class GUI
	{
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin chosenSkin;

		public static Matrix4x4 matrix = Matrix4x4.identity;
		/// <summary>The frame's click in GUI pixels from the top left, set by the example, or null.</summary>
		public static Vector2? click;

		public static GUISkin skin { get { return chosenSkin ?? defaultSkin; } set { chosenSkin = value; } }

		static bool Clicked(Rect position)
		{
			return click != null && position.Contains(matrix.Undo(click.Value));
		}

		public static void Label(Rect position, string text)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, GUIContent content)
		{
			return Clicked(position) ? !value : value;
		}
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	/// <summary>The example sets this frame's touches, keys, axes and tilt.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> keysDown = new HashSet<string>();
		public static HashSet<string> keysUp = new HashSet<string>();

		public static int touchCount { get { return touches.Length; } }

		public static float GetAxis(string axisName)
		{
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetKeyDown(string name)
		{
			return keysDown.Contains(name);
		}

		public static bool GetKeyUp(string name)
		{
			return keysUp.Contains(name);
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer, Android, IPhonePlayer
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		/// <summary>The level that LoadLevel asked for, which the example loads after the frame.</summary>
		public static string levelToLoad;

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}
	}

	public static class Screen
	{
		public static int width = 768;
		public static int height = 1024;
	}

	/// <summary>Kept in memory; only ints are stored.</summary>
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, int> values = new SortedDictionary<string, int>();

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}
	}
}
