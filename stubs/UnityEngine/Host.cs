// Stand-in for the Unity engine: Host, the frame loop the engine would run (Awake, Start, Update, physics, LateUpdate, render messages). Not the engine.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Empties the scene and resets time, input, layer names and the quit request.
		public static void Reset() {
			GameObject.all.Clear();
			Physics.Reset();
			LayerMask.Reset();
			Time.Reset();
			Input.Reset();
			Application.quitRequested = false;
		}

		public static void Step(float dt) {
			Time.Advance(dt);
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
			Each("Update");
			Each("FixedUpdate");
			Physics.Simulate();
			Each("LateUpdate");
			foreach (Camera cam in Object.FindObjectsOfType<Camera>()) {
				if (!cam.enabled) continue;
				SendAll(cam.gameObject, "OnPreRender", null, true);
				SendAll(cam.gameObject, "OnPostRender", null, true);
			}
			Input.EndFrame();
		}

		public static void Run(int frames, float dt) {
			for (int i = 0; i < frames && !Application.quitRequested; i++) Step(dt);
		}

		// Started, enabled behaviours get the message; a snapshot, so scripts may add objects meanwhile.
		static void Each(string message) {
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.isActiveAndEnabled) Send(b, message);
		}

		static List<MonoBehaviour> Behaviours() {
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all.ToArray())
				if (g.activeInHierarchy)
					foreach (Component c in g.comps) if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		internal static void SendAll(GameObject g, string message, object arg, bool enabledOnly = false) {
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour b && (!enabledOnly || b.enabled)) Send(b, message, arg);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Calls the named method, private ones and those of base classes too; an exception is
		// logged and the frame goes on, as in the engine.
		internal static void Send(Component c, string message, object arg = null) {
			Type type = c.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo m)) {
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == message && mi.GetParameters().Length <= 1) { m = mi; break; }
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			} catch (Exception e) {
				Debug.LogError(e.ToString());
			}
		}
	}
}
