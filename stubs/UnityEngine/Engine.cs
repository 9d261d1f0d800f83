// Stand-in for the Unity engine: the host that loads scenes and runs frames, with time, input,
// level loading and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Host {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static List<GameObject> roots = new List<GameObject> ();
		internal static List<Object> doomed = new List<Object> ();
		internal static string nextScene;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)> ();

		// Clears everything and builds the named scene at time 0
		public static void Open (string scene) {
			roots.Clear ();
			doomed.Clear ();
			touching.Clear ();
			nextScene = null;
			Time.time = 0;
			Input.Press ();
			scenes[scene] ();
		}

		// Takes an object out of the running scene, to be cloned by Instantiate
		public static void Prefab (GameObject g) {
			roots.Remove (g);
		}

		// Every component of the active objects, parents before their children
		public static List<Component> Scene () {
			var all = new List<Component> ();
			foreach (GameObject g in roots.ToArray ())
				all.AddRange (g.GetComponentsInChildren<Component> ());
			return all;
		}

		// One frame with these keys held
		public static void Frame (params string[] keys) {
			Input.Press (keys);
			Time.time += Time.deltaTime;
			List<Component> all = Scene ();
			Physics (all);
			foreach (Component c in all) {
				var b = c as MonoBehaviour;
				if (b != null && !b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.Call ("Start", null);
				}
			}
			foreach (Component c in all) {
				var b = c as MonoBehaviour;
				if (b != null && b.started && b.gameObject.activeInHierarchy)
					b.Call ("Update", null);
			}
			foreach (Object o in doomed) {
				var part = o as Component;
				if (part != null)
					part.gameObject.parts.Remove (part);
				else
					((GameObject)o).siblings.Remove ((GameObject)o);
			}
			doomed.Clear ();
			if (nextScene != null) {
				roots.RemoveAll (g => !g.kept);
				string scene = nextScene;
				nextScene = null;
				scenes[scene] ();
			}
		}

		// Moves the bodies, then tells both colliders of each pair that begins to overlap; as in
		// Unity, a pair needs a Rigidbody2D on at least one side
		static void Physics (List<Component> all) {
			var colliders = new List<Collider2D> ();
			foreach (Component c in all) {
				var body = c as Rigidbody2D;
				if (body != null) {
					body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
					body.velocity = body.velocity * (1 - body.drag * Time.deltaTime);
				}
				if (c is Collider2D)
					colliders.Add ((Collider2D)c);
			}
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					Vector3 gap = a.transform.position - b.transform.position;
					Vector3 size = a.transform.localScale + b.transform.localScale;
					if ((a.rigidbody2D == null && b.rigidbody2D == null) || Math.Abs (gap.x) * 2 >= size.x || Math.Abs (gap.y) * 2 >= size.y)
						continue;
					now.Add ((a, b));
					if (touching.Contains ((a, b)) || touching.Contains ((b, a)))
						continue;
					a.gameObject.SendMessage ("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage ("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching = now;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return 0.02f; } }
	}

	// Keys by Unity's names: "a", "1", "space", "return", "backspace", "[9]"
	public static class Input {
		static HashSet<string> held = new HashSet<string> ();
		static HashSet<string> down = new HashSet<string> ();

		public static string inputString { get; private set; }

		internal static void Press (params string[] keys) {
			down = new HashSet<string> (keys);
			down.ExceptWith (held);
			held = new HashSet<string> (keys);
			inputString = "";
			foreach (string k in keys)
				if (k.Length == 1 && down.Contains (k))
					inputString += k;
		}

		public static bool GetKey (string name) { return held.Contains (name); }
		public static bool GetKeyDown (string name) { return down.Contains (name); }
		public static bool GetKeyDown (KeyCode key) { return GetKeyDown (key.ToString ().ToLowerInvariant ()); }
	}

	public enum KeyCode { Backspace, C }

	public enum FilterMode { Point, Bilinear }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public static class Application {
		// The scene changes at the end of the frame
		public static void LoadLevel (string name) {
			Host.nextScene = name;
		}
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine (message); }
	}

	public class UnityException : Exception {
		public UnityException (string message) : base (message) {
		}
	}
}
