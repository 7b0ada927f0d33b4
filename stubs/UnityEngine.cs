// Stand-in for the Unity engine, which can't run here: the few engine types that the scripts use,
// and a frame loop (Engine) that a host steps in place of the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		/// <summary>
		/// Only a null reference is false here; in Unity a destroyed object also tests false.
		/// </summary>
		public static implicit operator bool (Object o) {
			return o != null;
		}

		/// <summary>
		/// Searches every object, active or not, unlike Unity, which returns only active ones.
		/// </summary>
		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject go in Engine.scene) {
				foreach (Component c in go.components) {
					if (c is T found) {
						return found;
					}
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		public string name;
		public Transform transform = new Transform ();
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component> ();
		internal bool unloaded;

		public GameObject (string name) {
			this.name = name;
			Engine.scene.Add (this);
		}

		public void SetActive (bool value) {
			// Only sets the flag: no OnEnable or OnDisable is called, unlike Unity.
			activeSelf = value;
		}

		public static GameObject Find (string name) {
			return Engine.scene.Find (go => go.activeSelf && go.name == name);
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return null;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		// Does what a scene does in Unity: public fields that hold objects, components or clips
		// get blank ones named after the field, arrays 20 of them.
		public Component AddComponent (Type type) {
			Component added = (Component)Activator.CreateInstance (type);
			added.gameObject = this;
			components.Add (added);
			foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				Type item = field.FieldType.IsArray ? field.FieldType.GetElementType () : field.FieldType;
				if (item != typeof (GameObject) && item != typeof (AudioClip) && !item.IsSubclassOf (typeof (Component))) {
					continue;
				}
				if (!field.FieldType.IsArray) {
					field.SetValue (added, Blank (item, field.Name));
					continue;
				}
				Array items = Array.CreateInstance (item, 20);
				for (int i = 0; i < items.Length; i++) {
					items.SetValue (Blank (item, field.Name), i);
				}
				field.SetValue (added, items);
			}
			return added;
		}

		static object Blank (Type type, string name) {
			if (type == typeof (AudioClip)) {
				return new AudioClip ();
			}
			GameObject go = new GameObject (name);
			Component image = go.AddComponent<UI.Image> ();
			if (type == typeof (GameObject)) {
				return go;
			}
			return type == image.GetType () ? image : go.AddComponent (type);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		internal object Call (string method) {
			MethodInfo found = GetType ().GetMethod (method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return found?.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		public void Invoke (string method, float seconds) {
			Engine.Step (this, Later (method, seconds));
		}

		IEnumerator Later (string method, float seconds) {
			yield return new WaitForSeconds (seconds);
			Call (method);
		}

		public void StartCoroutine (string method) {
			Engine.Step (this, (IEnumerator)Call (method));
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// The engine's frame loop, stepped by its host: Run (seconds) plays frames of 0.05 s.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<AsyncOperation> loads = new List<AsyncOperation> ();
		static List<(MonoBehaviour owner, IEnumerator steps, double resume)> routines = new List<(MonoBehaviour, IEnumerator, double)> ();
		static long frame;

		static double time {
			get { return frame * 0.05; }
		}

		public static void Run (float seconds) {
			for (int n = (int)Math.Round (seconds / 0.05); n > 0; n--) {
				Frame ();
				frame++;
			}
		}

		static void Frame () {
			// Awake and Start both run at the start of the first frame after a component is added,
			// unlike Unity, which calls Awake within AddComponent. So fields set right after
			// AddComponent are already seen in Awake.
			foreach (MonoBehaviour b in Behaviours ()) {
				if (!b.started && !b.gameObject.unloaded) {
					b.started = true;
					b.Call ("Awake");
					b.Call ("Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started && !b.gameObject.unloaded) {
					b.Call ("Update");
				}
			}
			foreach (var routine in routines.ToArray ()) {
				if (routine.resume <= time + 0.001) {
					routines.Remove (routine);
					Step (routine.owner, routine.steps);
				}
			}
			foreach (AsyncOperation load in loads.ToArray ()) {
				if (load.progress < 0.9f) {
					load.progress = Math.Min (0.9f, load.progress + 0.1f);
				} else {
					loads.Remove (load);
					Application.LoadLevel (load.scene);
				}
			}
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> found = new List<MonoBehaviour> ();
			foreach (GameObject go in scene) {
				if (go.activeSelf) {
					foreach (Component c in go.components) {
						if (c is MonoBehaviour b) {
							found.Add (b);
						}
					}
				}
			}
			return found;
		}

		internal static void Step (MonoBehaviour owner, IEnumerator steps) {
			if (owner.gameObject.unloaded || !steps.MoveNext ()) {
				return;
			}
			WaitForSeconds wait = steps.Current as WaitForSeconds;
			routines.Add ((owner, steps, time + (wait == null ? 0 : wait.seconds)));
		}
	}

	public class Transform {
		public Vector3 position { get; set; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// Saved keys, kept in memory. A key that was never set reads 0 (or the default) and "".
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> keys = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return keys.TryGetValue (key, out object value) && value is int number ? number : defaultValue;
		}

		public static void SetInt (string key, int value) {
			keys [key] = value;
		}

		public static string GetString (string key) {
			return keys.TryGetValue (key, out object value) && value is string text ? text : "";
		}

		public static void SetString (string key, string value) {
			keys [key] = value;
		}

		public static void DeleteAll () {
			keys.Clear ();
		}

		// Lets the host list the keys; the scripts don't call it.
		public static IEnumerable<KeyValuePair<string, object>> All {
			get { return keys; }
		}
	}

	public static class Application {
		public static string loadedLevelName { get; private set; } = "";

		/// <summary>
		/// Loads at once: every object is marked unloaded and dropped before the call returns,
		/// while Unity finishes the load in the next frame.
		/// </summary>
		public static void LoadLevel (string name) {
			foreach (GameObject go in Engine.scene) {
				go.unloaded = true;
			}
			Engine.scene.Clear ();
			loadedLevelName = name;
			Console.WriteLine ("scene: " + name);
		}

		public static AsyncOperation LoadLevelAsync (string name) {
			AsyncOperation load = new AsyncOperation { scene = name };
			Engine.loads.Add (load);
			return load;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("open url: " + url);
		}
	}

	/// <summary>
	/// progress rises over the frames to 0.9, where Unity waits to activate the scene; a frame
	/// later the scene loads.
	/// </summary>
	public class AsyncOperation {
		internal string scene;
		public float progress { get; internal set; }
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return Math.Clamp (value, min, max);
		}

		public static float Round (float value) {
			return (float)Math.Round (value);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class AudioClip : Object {
	}

	// No sound device here: a clip plays unheard.
	public static class AudioSource {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute {
	}
}
