// Stand-in for the Unity engine: the scene of GameObjects, their components and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// Declares no == operator, so a destroyed object does not compare equal to null here as it
	/// does in Unity.
	/// </summary>
	public class Object {
		public string name;

		// Clones a prefab with its children; references inside it point at the clone's own parts
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			// Casts to GameObject, so a Component original throws here, while Unity clones the
			// component's object and returns the copied component.
			GameObject clone = Copy ((GameObject)original, null, map);
			foreach (Object o in map.Values)
				Remap (o, map);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.localRotation = rotation;
			return clone;
		}

		static GameObject Copy (GameObject g, GameObject parent, Dictionary<Object, Object> map) {
			var c = new GameObject (g.name);
			map[g] = c;
			c.active = g.active;
			c.parts.Clear ();
			foreach (Component part in g.parts) {
				var copy = (Component)part.MemberwiseClone ();
				map[part] = copy;
				c.parts.Add (copy);
			}
			if (parent != null) {
				Host.roots.Remove (c);
				c.parent = parent;
				parent.children.Add (c);
			}
			foreach (GameObject child in g.children)
				Copy (child, c, map);
			return c;
		}

		static void Remap (Object o, Dictionary<Object, Object> map) {
			for (Type t = o.GetType (); t != typeof (Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (o);
					Object found;
					if (value is Object && map.TryGetValue ((Object)value, out found)) {
						f.SetValue (o, found);
					} else if (value is Object[]) {
						var list = (Object[])((Object[])value).Clone ();
						for (int i = 0; i < list.Length; i++)
							if (list[i] != null && map.TryGetValue (list[i], out found))
								list[i] = found;
						f.SetValue (o, list);
					}
				}
			}
		}

		// Takes effect at the end of the frame
		public static void Destroy (Object o) {
			if (o != null)
				Host.doomed.Add (o);
		}

		/// <summary>
		/// A Component argument throws at this cast, while Unity accepts one and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) {
			((GameObject)o).kept = true;
		}
	}

	public class GameObject : Object {
		internal bool active = true;
		internal bool kept;
		internal GameObject parent;
		internal List<GameObject> children = new List<GameObject> ();
		internal List<Component> parts = new List<Component> ();

		// A new object joins the running scene as a root
		public GameObject (string name = "New Game Object") {
			this.name = name;
			AddComponent<Transform> ();
			Host.roots.Add (this);
		}

		public Transform transform { get { return (Transform)parts[0]; } }

		public bool activeSelf { get { return active; } }

		// The list that holds this object: its parent's children, or the scene's roots
		internal List<GameObject> siblings { get { return parent == null ? Host.roots : parent.children; } }

		internal bool activeInHierarchy {
			get { return active && (parent == null ? Host.roots.Contains (this) : parent.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag: unlike Unity, no OnEnable or OnDisable message is sent.
		/// </summary>
		public void SetActive (bool value) {
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			var c = new T ();
			c.gameObject = this;
			parts.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in parts)
				if (c is T)
					return (T)c;
			return null;
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component {
			var found = new List<T> ();
			Collect (found, includeInactive);
			return found.ToArray ();
		}

		void Collect<T> (List<T> found, bool includeInactive) where T : Component {
			if (!active && !includeInactive)
				return;
			foreach (Component c in parts)
				if (c is T)
					found.Add ((T)c);
			foreach (GameObject child in children)
				child.Collect (found, includeInactive);
		}

		// Only active objects in the running scene are found
		public static GameObject Find (string name) {
			foreach (Component c in Host.Scene ())
				if (c is Transform && c.gameObject.name == name)
					return c.gameObject;
			return null;
		}

		public void SendMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Send (false, method, value, options);
		}

		public void BroadcastMessage (string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Send (true, method, value, options);
		}

		void Send (bool toChildren, string method, object value, SendMessageOptions options) {
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour> ())
				if ((toChildren || b.gameObject == this) && b.Call (method, value))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log ("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : Component {
			return gameObject.GetComponentsInChildren<T> (includeInactive);
		}
	}

	// A child follows its parent's position and rotation
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return gameObject.parent == null ? null : gameObject.parent.transform; }
			set {
				// Only the world position is kept; Unity keeps the world rotation and scale as
				// well.
				Vector3 keep = position;
				GameObject g = gameObject;
				g.siblings.Remove (g);
				g.parent = value == null ? null : value.gameObject;
				g.siblings.Add (g);
				position = keep;
			}
		}

		internal Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
		}

		public Vector3 position {
			// Ignores the parents' scale, unlike Unity, where a parent's scale also stretches the
			// child's offset.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public IEnumerator GetEnumerator () {
			foreach (GameObject child in gameObject.children.ToArray ())
				yield return child.transform;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) {
			Debug.Log (message);
		}

		// Calls the named method, with the value where it takes one; what it throws is logged
		internal bool Call (string method, object value) {
			MethodInfo m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				Debug.Log (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
			return true;
		}
	}
}
