// Stand-in for the Unity engine: GameObject, the scene list and component lookup. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// The scene: every GameObject made since Host.Reset.
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> comps = new List<Component>();
		internal bool active = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			all.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			AwakeTree(this);
		}

		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this;
			comps.Add(c);
			InitFields(c, 0);
			if (activeInHierarchy) Awake(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T t) return t;
			return default;
		}

		public T[] GetComponents<T>() {
			var found = new List<T>();
			foreach (Component c in comps) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		// This object first, then its parents.
		public T GetComponentInParent<T>() {
			for (Transform p = transform; p != null; p = p.parent) {
				T c = p.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		// This object and all below it, depth first; inactive ones only when asked.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() {
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default;
		}

		static void Collect<T>(GameObject g, List<T> found, bool includeInactive) {
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.comps) if (c is T t) found.Add(t);
			foreach (Transform k in g.transform.kids) Collect(k.gameObject, found, includeInactive);
		}

		// "A/B/C" walks from a root object; a plain name matches any object. Inactive ones are not found.
		public static GameObject Find(string name) {
			if (name.IndexOf('/') < 0) {
				foreach (GameObject g in all) if (g.name == name && g.activeInHierarchy) return g;
				return null;
			}
			string path = name.TrimStart('/');
			int cut = path.IndexOf('/');
			string first = path.Substring(0, cut), rest = path.Substring(cut + 1);
			foreach (GameObject g in all) {
				if (g.transform.parent != null || g.name != first) continue;
				Transform t = g.transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		// Awake, once, for the components of g and below that are now active in the hierarchy.
		internal static void AwakeTree(GameObject g) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray()) if (!c.awoken) Awake(c);
			foreach (Transform k in g.transform.kids.ToArray()) AwakeTree(k.gameObject);
		}

		static void Awake(Component c) {
			c.awoken = true;
			if (c is MonoBehaviour) Host.Send(c, "Awake");
		}
	}
}
