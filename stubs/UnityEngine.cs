// Stand-in for the Unity engine, which no registry serves and which is not rebuilt here: only the types and members
// that src/ calls, and the engine's own part (messages, the player loop, coroutines, time, level loads) that a host
// drives through Engine. No rendering, physics simulation, scene files or assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// A script leaves its object, an object leaves the game; OnDestroy is sent.
		public static void Destroy (Object o) {
			var component = o as Component;
			if (component != null) {
				component.gameObject.components.Remove(component);
				Engine.send(component, "OnDestroy");
			} else {
				GameObject.all.Remove((GameObject)o);
				((GameObject)o).SendMessage("OnDestroy");
			}
		}

		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).kept = true;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			Engine.send(component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// Active objects only; the first made wins.
		public static GameObject Find (string name) {
			return all.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		/// Calls that method, private ones too, on each script of the object.
		public void SendMessage (string method, params object[] args) {
			foreach (var component in components.ToList()) {
				Engine.send(component, method, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public virtual bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		List<IEnumerator> routines = new List<IEnumerator>();

		public void StartCoroutine (IEnumerator routine) {
			if (Engine.run(routine.MoveNext)) {
				routines.Add(routine);
			}
		}

		/// Steps each coroutine whose wait is over.
		internal void resume () {
			foreach (var routine in routines.ToList()) {
				var wait = routine.Current as WaitForSeconds;
				if ((wait == null || Time.time >= wait.until) && !Engine.run(routine.MoveNext)) {
					routines.Remove(routine);
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float until;

		public WaitForSeconds (float seconds) {
			until = Time.time + seconds;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}
	}

	public static class Mathf {
		public static int RoundToInt (float f) {
			return (int)Math.Round(f);
		}
	}

	public enum ForceMode { Impulse }

	public static class Time {
		/// Scaled seconds since the game started.
		public static float time;
		public static float timeScale = 1;
	}

	public static class Application {
		internal static int pending = -1;
		public static int loadedLevel;

		/// The load happens at the frame's end.
		public static void LoadLevel (int index) {
			pending = index;
		}

		public static float GetStreamProgressForLevel (int index) {
			return Engine.levels.ContainsKey(index) ? 1 : 0;
		}

		/// No browser here: the address is printed.
		public static void OpenURL (string url) {
			Console.WriteLine("Opened " + url);
		}

		/// Every object is destroyed and time goes back to 0.
		public static void Quit () {
			foreach (var g in GameObject.all.ToList()) {
				Object.Destroy(g);
			}
			Time.time = 0;
			Time.timeScale = 1;
			Engine.realtime = 0;
			pending = -1;
		}
	}

	/// The host's side: the builder of each level, and the player loop.
	public static class Engine {
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static float realtime;

		/// Runs one frame: Start, Update, coroutines, then a level load asked for during the frame.
		public static void frame (float seconds) {
			Time.time += seconds * Time.timeScale;
			realtime += seconds;
			foreach (var script in scripts().Where(s => !s.started && s.enabled)) {
				script.started = true;
				send(script, "Start");
			}
			foreach (var script in scripts().Where(s => s.enabled)) {
				send(script, "Update");
			}
			foreach (var script in scripts()) {
				script.resume();
			}
			if (Application.pending >= 0) {
				int index = Application.pending;
				Application.pending = -1;
				foreach (var g in GameObject.all.Where(g => !g.kept).ToList()) {
					Object.Destroy(g);
				}
				Application.loadedLevel = index;
				Console.WriteLine("Level " + index + " loaded");
				levels[index]();
			}
		}

		static List<MonoBehaviour> scripts () {
			return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void send (Component component, string method, params object[] args) {
			var m = component is MonoBehaviour ? component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (m != null) {
				run(() => m.Invoke(component, args) == null);
			}
		}

		/// An exception thrown by a script is printed, as Unity's console shows it, and the frame goes on.
		internal static bool run (Func<bool> step) {
			try {
				return step();
			} catch (Exception e) {
				e = e is TargetInvocationException ? e.InnerException : e;
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
				return false;
			}
		}
	}

	public class AudioClip : Object {
		public float length;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		float startedAt = -1;

		public override bool enabled {
			get { return base.enabled; }
			set { base.enabled = value; if (!value) Stop(); }
		}

		/// True from Play until Stop, or until the clip's length has played unless it loops.
		public bool isPlaying {
			get { return startedAt >= 0 && (loop || Engine.realtime - startedAt < clip.length); }
		}

		public void Play () {
			if (enabled && clip != null) {
				startedAt = Engine.realtime;
				Console.WriteLine(gameObject.name + " plays " + clip.name);
			}
		}

		public void Stop () {
			startedAt = -1;
		}
	}

	public class Animator : Behaviour {
		public string state;

		public void CrossFade (string stateName, float transitionDuration) {
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) {
			return new AnimatorStateInfo { state = state };
		}
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName (string name) {
			return name == state;
		}
	}

	public class Camera : Behaviour {
		/// The first active camera whose object is tagged MainCamera.
		public static Camera main {
			get { return GameObject.all.Where(g => g.activeSelf && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class Collider : Component { }

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;

		/// An impulse changes the velocity by force over mass.
		public void AddForce (Vector3 force, ForceMode mode) {
			velocity = new Vector3(velocity.x + force.x / mass, velocity.y + force.y / mass, velocity.z + force.z / mass);
		}
	}
}

namespace UnityEngine.UI {
	public class Slider : Component {
		public float value;
	}

	public class Text : Component {
		public string text;
	}

	public class Image : Component { }
}
