// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform, coroutines, Time, Application, Input, PlayerPrefs,
// Debug, RenderSettings, Cursor): not the engine, only what the scripts in src/ call, with
// Engine.Step and Engine.loader as the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public static T Instantiate<T> (T original) where T : Object {
			return (T)original.Clone ();
		}

		protected virtual Object Clone () {
			return (Object)MemberwiseClone ();
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Calls the named method of each behaviour, passing value only where the method takes it.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ()) {
				b.Invoke (methodName, value);
			}
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault (go => go.name == name && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public static void print (object message) {
			Debug.Log (message);
		}

		public void StartCoroutine (string methodName, object value = null) {
			Engine.Resume (new Engine.Routine { owner = this, routine = (IEnumerator)Invoke (methodName, value) });
		}

		internal object Invoke (string methodName, object value) {
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			return m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new[] { value }, null);
		}
	}

	/// <summary>
	/// Rotation and position are kept as given: nothing is composed through the parent.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
	}

	public class WaitForSeconds {
		public float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The host's part: the loaded scene's objects, the loader that builds a scene by name, and
	/// Step, which plays one frame.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		public static Action<string> loader;
		internal static string pendingLevel;
		static List<Routine> routines = new List<Routine> ();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float until;
			public int frame;
		}

		/// <summary>
		/// The components of type T on the objects that are active when the enumeration reaches them.
		/// </summary>
		internal static IEnumerable<T> Live<T> () {
			return objects.ToArray ().Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ().ToArray ());
		}

		internal static void Resume (Routine r) {
			routines.Remove (r);
			if (!r.routine.MoveNext ())
				return;
			var wait = r.routine.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = Time.frameCount;
			routines.Add (r);
		}

		/// <summary>
		/// Awake, Start, Update, then the coroutines that are due, then a pending level load.
		/// </summary>
		public static void Step (float deltaTime) {
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Time.timeSinceLevelLoad += deltaTime;
			foreach (var b in Live<MonoBehaviour> ().Where (b => !b.awoken)) {
				b.awoken = true;
				b.Invoke ("Awake", null);
			}
			foreach (var b in Live<MonoBehaviour> ().Where (b => b.enabled && !b.started)) {
				b.started = true;
				b.Invoke ("Start", null);
			}
			foreach (var b in Live<MonoBehaviour> ().Where (b => b.enabled)) {
				b.Invoke ("Update", null);
			}
			foreach (var r in routines.ToArray ()) {
				if (!r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (r.frame < Time.frameCount && Time.time >= r.until)
					Resume (r);
			}
			Input.down.Clear ();
			if (pendingLevel != null) {
				objects.Clear ();
				routines.Clear ();
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
				Time.timeSinceLevelLoad = 0;
				if (loader != null)
					loader (Application.loadedLevelName);
			}
		}
	}

	public static class Time {
		public static float deltaTime, time, timeSinceLevelLoad;
		public static int frameCount;
	}

	public static class Application {
		public static string loadedLevelName = "";
		public static bool quit;

		public static void LoadLevel (string name) {
			Engine.pendingLevel = name;
		}

		public static void Quit () {
			quit = true;
		}
	}

	/// <summary>
	/// The host puts the buttons (names), keys (KeyCode) and mouse buttons (numbers) that go down
	/// in the next frame into down, and sets the axes.
	/// </summary>
	public static class Input {
		public static HashSet<object> down = new HashSet<object> ();
		public static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static bool GetButtonDown (string buttonName) {
			return down.Contains (buttonName);
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}

		public static bool GetMouseButtonDown (int button) {
			return down.Contains (button);
		}

		public static float GetAxis (string axisName) {
			return axes.GetValueOrDefault (axisName);
		}
	}

	public enum KeyCode {
		Escape = 27, P = 112
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue) {
			return ints.GetValueOrDefault (key, defaultValue);
		}

		public static void SetInt (string key, int value) {
			ints [key] = value;
		}

		public static void DeleteAll () {
			ints.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class RenderSettings {
		public static float ambientIntensity = 1;
		public static Color ambientSkyColor, ambientEquatorColor, ambientGroundColor;
	}

	public enum CursorLockMode {
		None, Locked
	}

	public static class Cursor {
		public static CursorLockMode lockState;
		public static bool visible = true;
	}
}
