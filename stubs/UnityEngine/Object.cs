// Stand-in for the Unity engine: Object (name, Instantiate, FindObjectsOfType) and the serialized-field rules. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original) => Clone(original);

		// Active objects (T = GameObject) or the components of type T on active objects.
		public static T[] FindObjectsOfType<T>() where T : Object {
			var found = new List<T>();
			foreach (GameObject g in GameObject.all.ToArray()) {
				if (!g.activeInHierarchy) continue;
				if (g is T tg) found.Add(tg);
				foreach (Component c in g.comps) if (c is T tc) found.Add(tc);
			}
			return found.ToArray();
		}

		// Clones the whole hierarchy of original's GameObject; references into it point at the clones.
		// The clone is a root at the original's world position and rotation.
		static Object Clone(Object original) {
			GameObject src = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			Transform rt = root.transform;
			rt.localPosition = src.transform.position;
			rt.localRotation = src.transform.rotation;
			foreach (var (from, to) in pairs) {
				CopyFields(from, to, map, 0);
				InitFields(to, 0);
			}
			GameObject.AwakeTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs) {
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.active = src.active;
			Transform st = src.transform, t = go.transform;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			if (parent != null) t.Reparent(parent, false);
			map[src] = go; map[st] = t;
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go; go.comps.Add(n);
				map[c] = n; pairs.Add((c, n));
			}
			foreach (Transform k in st.kids) CloneTree(k.gameObject, t, map, pairs);
			return go;
		}

		// Serialized fields of a type: engine classes keep all their fields but [NonSerialized] ones;
		// game classes the public or [SerializeField] ones, not static, [NonSerialized] nor readonly,
		// of a type the engine serializes. Component's and Object's own bookkeeping is never copied.
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly engine = typeof(Object).Assembly;
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 7;

		static FieldInfo[] SerializedFields(Type type) {
			if (fieldCache.TryGetValue(type, out FieldInfo[] cached)) return cached;
			var list = new List<FieldInfo>();
			for (Type b = type; b != null && b != typeof(object) && b != typeof(Component) && b != typeof(Object); b = b.BaseType)
				foreach (FieldInfo f in b.GetFields(Declared)) {
					if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (b.Assembly == engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType)))
						list.Add(f);
				}
			return fieldCache[type] = list.ToArray();
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

		static bool Serializable(Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (IsList(t)) return !t.GetGenericArguments()[0].IsArray && Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return t.Assembly == engine || Marked(t);
			return SerialClass(t);
		}

		static bool Marked(Type t) => t.IsDefined(typeof(SerializableAttribute), false);

		// A plain class the engine serializes by value: [Serializable], concrete, not generic.
		static bool SerialClass(Type t) =>
			t.IsClass && !t.IsAbstract && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
			&& Marked(t) && !(t.Namespace ?? "").StartsWith("System")
			&& t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;

		// As after loading: null [Serializable] class values get new instances (recursively),
		// arrays, lists and strings start empty.
		internal static void InitFields(object o, int depth) {
			if (depth > MaxDepth) return;
			foreach (FieldInfo f in SerializedFields(o.GetType())) {
				if (f.DeclaringType.Assembly == engine) continue;
				Type t = f.FieldType;
				object v = f.GetValue(o);
				if (v == null) {
					if (t == typeof(string)) v = "";
					else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
					else if (IsList(t) || (SerialClass(t) && depth < MaxDepth)) v = Activator.CreateInstance(t, true);
					else continue;
					f.SetValue(o, v);
				}
				if (SerialClass(t)) InitFields(v, depth + 1);
			}
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth) {
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object c) ? c : o;
			Type t = v.GetType();
			if (v is Array a) {
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return n;
			}
			if (IsList(t)) {
				var n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth));
				return n;
			}
			if (SerialClass(t) && depth < MaxDepth) {
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return v;
		}
	}
}
