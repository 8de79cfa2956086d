// Stands in for the Unity engine: the members that the scripts, the stand-ins and the example call, and a frame loop; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Destroys at once, children first, unlike Unity, which defers destruction to the end of
		/// the frame.
		/// </summary>
		public static void Destroy (GameObject obj)
		{
			foreach (Transform child in obj.transform)
				Destroy(child.gameObject);
			if (obj.activeInHierarchy)
				obj.SendMessage("OnDisable");
			obj.destroyed = true;
			GameObject.all.Remove(obj);
			if (obj.transform.parent != null)
				obj.transform.parent.children.Remove(obj.transform);
		}

		public static void DontDestroyOnLoad (GameObject target)
		{
			target.kept = true;
		}

		public static T FindObjectOfType<T> ()
		{
			return GameObject.all.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> all = new List<GameObject>();
		public string name;
		public Transform transform;
		public bool activeSelf = true;
		internal bool kept, destroyed;
		List<Component> components = new List<Component>();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal MonoBehaviour[] behaviours { get { return components.OfType<MonoBehaviour>().ToArray(); } }

		public static GameObject Find (string name)
		{
			return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		/// <summary>
		/// This only sets the flag and sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			// Awake runs here even on an inactive object, whereas Unity waits until the object
			// becomes active.
			Send(component, "Awake");
			if (activeInHierarchy)
				Send(component, "OnEnable");
			return component;
		}

		public void SendMessage (string methodName, object value = null)
		{
			// A method that no behaviour has is skipped silently here, whereas Unity's default
			// SendMessage reports an error.
			foreach (MonoBehaviour behaviour in behaviours)
				Send(behaviour, methodName, value);
		}

		internal static void Send (Component component, string methodName, object value = null)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 angles;

		public Transform parent
		{
			get { return parentTransform; }
			// Adds this to the new parent without removing it from the old one, and null throws,
			// whereas Unity detaches the object on null.
			set { parentTransform = value; value.children.Add(this); }
		}

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// Sums local positions only, ignoring parent rotation and scale, unlike Unity.
		/// </summary>
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }

		public Vector3 localEulerAngles
		{
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToArray().GetEnumerator();
		}

		public void Rotate (float xAngle, float yAngle, float zAngle)
		{
			localEulerAngles = angles + new Vector3(xAngle, yAngle, zAngle);
		}

		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			// Sets local angles from world positions and ignores parent rotation, whereas Unity
			// sets the world rotation.
			localEulerAngles = new Vector3(-Degrees(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)), Degrees(d.x, d.z), 0);
		}

		static float Degrees (float y, float x)
		{
			return (float)(Math.Atan2(y, x) * 180 / Math.PI);
		}

		static float Wrap (float angle)
		{
			return (angle % 360 + 360) % 360;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step())
				Coroutine.running.Add(coroutine);
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal static List<Coroutine> running = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;

		internal bool Step ()
		{
			if (!routine.MoveNext())
				return false;
			WaitForSeconds seconds = routine.Current as WaitForSeconds;
			wait = seconds == null ? 0 : seconds.seconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static bool quit;
		static Action<int> buildScene;
		static int levelToLoad = -1;

		public static void LoadLevel (int index)
		{
			levelToLoad = index;
		}

		public static float GetStreamProgressForLevel (int levelIndex)
		{
			// Always 1 here, so every level counts as fully streamed.
			return 1;
		}

		public static void Quit ()
		{
			quit = true;
		}

		// The host's part: drop every object and load scene 0 at the end of the next frame, built by sceneBuilder.
		public static void Boot (Action<int> sceneBuilder)
		{
			Unload(true);
			Time.timeScale = 1;
			quit = false;
			buildScene = sceneBuilder;
			LoadLevel(0);
		}

		// One frame of the given seconds; true when a scene was loaded at its end.
		public static bool RunFrame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour behaviour in Active())
				if (!behaviour.started)
				{
					behaviour.started = true;
					GameObject.Send(behaviour, "Start");
				}
			SendToStarted("Update");
			foreach (Coroutine coroutine in Coroutine.running.ToArray())
				if (coroutine.owner.gameObject.destroyed || !coroutine.owner.gameObject.activeInHierarchy || (coroutine.wait -= Time.deltaTime) <= 0 && !coroutine.Step())
					Coroutine.running.Remove(coroutine);
			SendToStarted("LateUpdate");
			SendToStarted("OnGUI");
			Input.keyDown = null;
			if (levelToLoad < 0)
				return false;
			Unload(false);
			loadedLevel = levelToLoad;
			levelToLoad = -1;
			buildScene(loadedLevel);
			return true;
		}

		static void Unload (bool everything)
		{
			foreach (GameObject obj in GameObject.all.ToArray())
				if (obj.transform.parent == null && (everything || !obj.kept))
					Object.Destroy(obj);
		}

		static IEnumerable<MonoBehaviour> Active ()
		{
			foreach (GameObject obj in GameObject.all.ToArray())
				foreach (MonoBehaviour behaviour in obj.behaviours)
					if (!obj.destroyed && obj.activeInHierarchy)
						yield return behaviour;
		}

		static void SendToStarted (string methodName)
		{
			foreach (MonoBehaviour behaviour in Active())
				if (behaviour.started)
					GameObject.Send(behaviour, methodName);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		public static KeyCode? keyDown;

		public static bool GetKeyDown (KeyCode key)
		{
			return keyDown == key;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, float> prefs = new Dictionary<string, float>();

		public static int GetInt (string key)
		{
			return (int)GetFloat(key);
		}

		public static float GetFloat (string key)
		{
			float value;
			prefs.TryGetValue(key, out value);
			return value;
		}

		public static void SetInt (string key, int value)
		{
			prefs[key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			prefs[key] = value;
		}

		public static bool HasKey (string key)
		{
			return prefs.ContainsKey(key);
		}

		/// <summary>
		/// Writes nothing, so prefs last only as long as the process, unlike Unity, which stores
		/// them on disk.
		/// </summary>
		public static void Save ()
		{
		}

		public static void DeleteAll ()
		{
			prefs.Clear();
		}
	}

	public static class Mathf
	{
		public static float Abs (float f)
		{
			return Math.Abs(f);
		}

		public static float Floor (float f)
		{
			return (float)Math.Floor(f);
		}

		public static int RoundToInt (float f)
		{
			return (int)Math.Round(f);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine(message);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString ()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public class Collider : Component
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
			Debug.Log(name + " plays");
		}

		public void Pause ()
		{
			isPlaying = false;
		}

		public void UnPause ()
		{
			isPlaying = true;
		}
	}

	public struct Color
	{
		public Color (float r, float g, float b, float a)
		{
		}
	}

	public struct Rect
	{
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public class Texture2D : Object
	{
		public Texture2D (int width, int height)
		{
		}

		public void SetPixels (Color[] colors)
		{
		}

		public void Apply ()
		{
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;

		public GUIStyle ()
		{
		}

		public GUIStyle (GUIStyle other)
		{
			fontSize = other.fontSize;
		}
	}

	public class GUISkin
	{
		public GUIStyle box = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static void Box (Rect position, string text, GUIStyle style)
		{
		}

		public static void Label (Rect position, string text)
		{
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
