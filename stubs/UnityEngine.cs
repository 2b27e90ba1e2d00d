// Stand-in for the Unity engine, which is the host and is not here: only the members that the
// game's scripts call, doing plain work. Scenes are built by the host (example/), which calls
// Awake and Start, delivers clicks and moves the clock with Time.Advance.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		static readonly List<Object> all = new List<Object> ();

		public Object () {
			all.Add (this);
		}

		// As in Unity, an object reference is true when it is there.
		public static implicit operator bool (Object obj) {
			return !ReferenceEquals (obj, null);
		}

		// The newest object of that type, so a scene loaded later is found before an older one.
		public static T FindObjectOfType<T> () where T : Object {
			return all.OfType<T> ().LastOrDefault ();
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name, bool active = true) {
			this.name = name;
			activeSelf = active;
			transform = AddComponent<Transform> ();
		}

		public void SetActive (bool value) {
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling)
				SendMessage ("OnEnable");
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Calls the method of that name, private ones included, on each MonoBehaviour of this object.
		public void SendMessage (string methodName) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				behaviour.Call (methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Transform : Component {
		Transform _parent;
		public readonly List<Transform> children = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return _parent; }
			set {
				if (_parent)
					_parent.children.Remove (this);
				_parent = value;
				if (value)
					value.children.Add (this);
			}
		}

		public Transform Find (string n) {
			return children.FirstOrDefault (child => child.gameObject.name == n);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Debug {
		public static void Log (object message) {
			System.Console.WriteLine (message);
		}
	}

	// The engine's clock. It moves only when the host advances it.
	public static class Time {
		public static float time { get; private set; }
		internal static readonly List<(float due, MonoBehaviour target, string method)> pending = new List<(float, MonoBehaviour, string)> ();

		// Runs the Invokes that fall due in that time, in time order.
		public static void Advance (float seconds) {
			float end = time + seconds;
			while (pending.Count > 0) {
				var next = pending.OrderBy (p => p.due).First ();
				if (next.due > end)
					break;
				pending.Remove (next);
				time = next.due;
				next.target.Call (next.method);
			}
			time = end;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal void Call (string methodName) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method != null)
				method.Invoke (this, null);
		}

		public void Invoke (string methodName, float time) {
			Time.pending.Add ((Time.time + time, this, methodName));
		}

		public void CancelInvoke (string methodName) {
			Time.pending.RemoveAll (p => p.target == this && p.method == methodName);
		}

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	// Kept in PlayerPrefs.txt in the working directory, one key=value a line, so that progress
	// survives a restart as it does on a device.
	public static class PlayerPrefs {
		const string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Load () {
			var prefs = new Dictionary<string, string> ();
			if (File.Exists (path))
				foreach (string line in File.ReadAllLines (path))
					if (line.Contains ('='))
						prefs [line.Substring (0, line.IndexOf ('='))] = line.Substring (line.IndexOf ('=') + 1);
			return prefs;
		}

		public static bool HasKey (string key) {
			return Load ().ContainsKey (key);
		}

		public static string GetString (string key) {
			return Load ().GetValueOrDefault (key, "");
		}

		public static int GetInt (string key) {
			int value;
			return int.TryParse (GetString (key), out value) ? value : 0;
		}

		public static void SetString (string key, string value) {
			var prefs = Load ();
			prefs [key] = value;
			File.WriteAllLines (path, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The scene last loaded; loading only prints its name, as the host holds no other scenes.
		public static string loadedScene { get; private set; }

		public static void LoadScene (string sceneName) {
			loadedScene = sceneName;
			Debug.Log ("LoadScene " + sceneName);
		}
	}
}
