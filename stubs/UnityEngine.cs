// Stand-in for the Unity 4.6 engine (namespace UnityEngine): only the members the scripts call,
// doing plain work in memory, plus Time.Step, the frame step that is the host's and not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Only a null reference is false here; Unity's test also gives false for a destroyed
		/// object.
		/// </summary>
		public static implicit operator bool (Object o) {
			return (object) o != null;
		}

		/// <summary>
		/// Copies only the name and tag onto a new empty object, unlike Unity, which also clones
		/// the components and children.
		/// </summary>
		public static Object Instantiate (Object original) {
			GameObject source = (GameObject) original;
			GameObject clone = new GameObject (source.name + "(Clone)");
			clone.tag = source.tag;
			return clone;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			scene.Add (this);
			transform = AddComponent<Transform> ();
			activeSelf = true;
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		public static GameObject Find (string name) {
			return scene.Find (go => go.name == name && go.activeInHierarchy);
		}

		public void SetActive (bool value) {
			activeSelf = value;
			Wake ();
		}

		// Awake for each script that is now active in the hierarchy for the first time.
		void Wake () {
			if (!activeInHierarchy)
				return;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ())
				script.Wake ();
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.Wake ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Wake ();
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName, object value = null) {
			bool received = false;
			if (activeInHierarchy)
				foreach (Component component in components.ToArray ())
					received |= component.Receive (methodName, value);
			if (!received)
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return GetComponent<Collider> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage (methodName, value);
		}

		// Calls the method of that name, public or not, as Unity's messages do.
		internal bool Receive (string methodName, object value) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			object[] args = method.GetParameters ().Length == 0 ? null : new object[] { value };
			method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
		}

		internal static List<Routine> routines = new List<Routine> ();
		bool awoken, started;

		internal void Wake () {
			if (!awoken) {
				awoken = true;
				Receive ("Awake", null);
			}
		}

		public void StartCoroutine (IEnumerator body) {
			Resume (new Routine { owner = this, body = body });
		}

		static void Resume (Routine routine) {
			if (!routine.body.MoveNext ())
				return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = Time.time + (wait == null ? 0 : wait.seconds);
			routines.Add (routine);
		}

		public static void print (object message) {
			Debug.Log (message);
		}

		// One frame: Start where it is due, Update, then the coroutines whose wait is up. A coroutine
		// stops when its object is no longer active.
		internal static void Frame () {
			MonoBehaviour[] scripts = GameObject.scene.Where (go => go.activeInHierarchy)
				.SelectMany (go => go.components).OfType<MonoBehaviour> ().Where (s => s.enabled).ToArray ();
			foreach (MonoBehaviour script in scripts.Where (s => !s.started)) {
				script.started = true;
				script.Receive ("Start", null);
			}
			foreach (MonoBehaviour script in scripts.Where (s => s.gameObject.activeInHierarchy))
				script.Receive ("Update", null);
			foreach (Routine routine in routines.ToArray ()) {
				if (!routine.owner.gameObject.activeInHierarchy) {
					routines.Remove (routine);
				} else if (Time.time >= routine.until) {
					routines.Remove (routine);
					Resume (routine);
				}
			}
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Transform parent { get; private set; }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children [index];
		}

		// World position without rotation or scale, which the stand-in does not keep.
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent (Transform newParent) {
			Vector3 world = position;
			if (parent != null)
				parent.children.Remove (this);
			parent = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			position = world;
		}
	}

	/// <summary>
	/// Holds values only: no physics runs, so velocity moves nothing, unlike Unity; contacts come
	/// only as messages the host sends.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Collider : Component {
	}

	public class Collision {
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }

		// Made by the host's part from the other object, as physics would.
		public Collision (GameObject other) {
			gameObject = other;
		}
	}

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Behaviour {
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string clip] {
			get {
				if (!states.ContainsKey (clip))
					states [clip] = new AnimationState ();
				return states [clip];
			}
		}

		/// <summary>
		/// Only records the name: no clip plays, and IsPlaying stays true until another Play, where
		/// Unity's turns false once the clip ends.
		/// </summary>
		public void Play (string clip) {
			playing = clip;
		}

		public bool IsPlaying (string clip) {
			return playing == clip;
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.ContainsKey (name) && bools [name];
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Sets isPlaying for good, with no clip or end, where Unity's turns false when playback
		/// stops.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}
	}

	public class AudioListener : Behaviour {
	}

	public class Camera : Behaviour {
		public static Camera main {
			get {
				return GameObject.scene.Where (go => go.tag == "MainCamera" && go.activeInHierarchy)
					.Select (go => go.GetComponent<Camera> ()).FirstOrDefault (camera => camera);
			}
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public static class Mathf {
		public static float Round (float f) {
			return (float) Math.Round (f);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		internal static float time;

		// The host's frame step: moves time on by dt, scaled as Unity scales it, and runs one frame.
		public static void Step (float dt) {
			deltaTime = dt * timeScale;
			time += deltaTime;
			MonoBehaviour.Frame ();
		}
	}

	public static class Input {
		// The device's tilt; the host's part sets it.
		public static Vector3 acceleration;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return prefs.ContainsKey (key) ? (int) prefs [key] : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static string GetString (string key) {
			return prefs.ContainsKey (key) ? (string) prefs [key] : "";
		}

		public static void SetString (string key, string value) {
			prefs [key] = value;
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Application {
		static List<string> levels = new List<string> ();
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get { return levels.IndexOf (loadedLevelName); } }

		// The current scene's objects go and the loaded scene, empty until the host builds it,
		// becomes the current one. A scene's index is the order it was first loaded in.
		public static void LoadLevel (string name) {
			GameObject.scene.Clear ();
			MonoBehaviour.routines.Clear ();
			if (!levels.Contains (name))
				levels.Add (name);
			loadedLevelName = name;
		}

		public static void LoadLevel (int index) {
			LoadLevel (levels [index]);
		}
	}

	public static class Resources {
		// The asset shipped under Resources beside the program, as an object outside the scene.
		public static Object Load (string path, Type type) {
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			if (type != typeof (GameObject) || !Directory.Exists (folder) || Directory.GetFiles (folder, Path.GetFileName (path) + ".*").Length == 0)
				return null;
			// Gives an empty object named after the file, outside the scene, rather than the
			// asset's contents that Unity loads.
			GameObject asset = new GameObject (Path.GetFileName (path));
			GameObject.scene.Remove (asset);
			return asset;
		}
	}
}
