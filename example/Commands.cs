using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace TCar.Example
{
	/// <summary>
	/// The example's typed commands, one a line: each runs frames of the engine stand-in or prints
	/// a scene object. The log (HUD messages, warnings, errors) goes to the same output.
	/// </summary>
	public class Commands
	{
		public const float dt = 1f / 30f;
		public const string help = "commands: run N | key K N | press K | mouse|touch down|drag|up X Y | show PATH | quit";

		static TextWriter log;		// output of the newest Commands
		TextWriter output;

		public Commands(TextWriter output)
		{
			this.output = output;
			if (log == null)
				Application.logMessageReceived += onLog;
			log = output;
		}

		static void onLog(string condition, string stackTrace, LogType type)
		{
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[warn] " : "[error] ";
			// An exception's text is kept to its message and innermost frames.
			string[] lines = condition.Split('\n');
			log.WriteLine(prefix + string.Join("\n", lines, 0, Math.Min(lines.Length, 3)).TrimEnd());
		}

		// False once the game quits (quit, or Esc in the game).
		public bool exec(string line)
		{
			string[] a = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#"))
				return true;
			try {
				switch (a[0]) {
				case "quit":
					return false;
				case "run":
					Host.Run(int.Parse(a[1]), dt);
					break;
				case "key":
					hold(key(a[1]), int.Parse(a[2]));
					break;
				case "press":
					hold(key(a[1]), 1);
					Host.Run(1, dt);
					break;
				case "mouse":
				case "touch":
					pointer(a[0] == "touch", a[1], new Vector3(float.Parse(a[2]), float.Parse(a[3]), 0f));
					break;
				case "show":
					show(line.Trim().Substring(4).Trim());
					break;
				default:
					output.WriteLine("unknown: " + line.Trim() + "  (" + help + ")");
					break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				output.WriteLine("bad command: " + line.Trim() + "  (" + help + ")");
			}
			catch (Exception e) {
				output.WriteLine("[exception] " + e);
			}
			return !Application.quitRequested;
		}

		// A KeyCode name; a lone digit means the number row (1 is Alpha1).
		static KeyCode key(string name)
		{
			if (name.Length == 1 && char.IsDigit(name[0]))
				name = "Alpha" + name;
			KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
			if (!Enum.IsDefined(typeof(KeyCode), k))
				throw new ArgumentException(name);
			return k;
		}

		// Held for n frames; the release shows in the next frame that runs.
		static void hold(KeyCode k, int n)
		{
			Input.SetKey(k, true);
			Host.Run(n, dt);
			Input.SetKey(k, false);
		}

		// Mouse button 0, or one finger: down, drag or up at a screen point, for one frame. The
		// game reads one device, the one its setup found (touchSupport), so each switches it.
		static void pointer(bool touch, string act, Vector3 p)
		{
			int i = Array.IndexOf(new string[] { "down", "drag", "up" }, act);
			if (i < 0)
				throw new FormatException(act);
			Input.touchSupported = touch;
			GameSetup.Controls.touchSupport = touch;
			Touch t = new Touch();
			t.position = p;
			t.phase = i == 0 ? TouchPhase.Began : i == 1 ? TouchPhase.Moved : TouchPhase.Ended;
			Input.SetTouches(touch ? new Touch[] { t } : new Touch[0]);
			Input.SetMouse(!touch && i < 2, p);
			Host.Run(1, dt);
			// A finger left down stays still in the frames that follow.
			t.phase = TouchPhase.Stationary;
			Input.SetTouches(touch && i < 2 ? new Touch[] { t } : new Touch[0]);
		}

		//	Inspector view

		void show(string path)
		{
			GameObject go = GameObject.Find(path);
			// An inactive object is looked up below its nearest active ancestor.
			for (int cut = path.LastIndexOf('/'); go == null && cut > 0; cut = path.LastIndexOf('/', cut - 1)) {
				GameObject up = GameObject.Find(path.Substring(0, cut));
				Transform below = up == null ? null : up.transform.Find(path.Substring(cut + 1));
				go = below == null ? null : below.gameObject;
			}
			if (go == null) {
				output.WriteLine("not found: " + path);
				return;
			}
			Transform t = go.transform;
			output.WriteLine(path + "  active " + go.activeInHierarchy + "  layer " + layerName(go.layer) + "  tag " + go.tag);
			output.WriteLine("  Transform  position " + t.position + "  rotation " + t.eulerAngles + "  scale " + t.localScale);
			string kids = "";
			foreach (Transform c in t)
				kids += (kids == "" ? "" : ", ") + c.name + (c.gameObject.activeSelf ? "" : " (off)");
			if (kids != "")
				output.WriteLine("  children: " + kids);
			foreach (Component c in go.GetComponents<Component>()) {
				if (c is Transform)
					continue;
				output.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : ""));
				fields(c, "    ", 0);
			}
		}

		static string layerName(int l)
		{
			return l >= 8 && l < 8 + SceneBuilder.layers.Length ? SceneBuilder.layers[l - 8] : l == 0 ? "Default" : l.ToString();
		}

		void fields(object o, string ind, int depth)
		{
			Type type = o.GetType();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
				bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true);
				if (!serialized || f.IsDefined(typeof(HideInInspector), true) || f.IsDefined(typeof(NonSerializedAttribute), true))
					continue;
				member(f.Name, f.GetValue(o), ind, depth);
			}
			// Engine components keep their inspector values in properties.
			for (Type t = type; t.Namespace == "UnityEngine" && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
					if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0)
						continue;
					object v;
					try { v = p.GetValue(o); } catch (Exception) { continue; }
					member(p.Name, v, ind, depth);
				}
			}
		}

		void member(string name, object v, string ind, int depth)
		{
			if (nested(v) && depth < 3) {
				string line = flat(v);
				if (line != null) {
					output.WriteLine(ind + name + ": " + line);
					return;
				}
				output.WriteLine(ind + name + ":");
				fields(v, ind + "  ", depth + 1);
				return;
			}
			output.WriteLine(ind + name + " = " + text(v));
		}

		// Small value holders (flags, figures) fold into one line; null when v has more.
		static string flat(object v)
		{
			FieldInfo[] fs = v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			if (fs.Length > 6)
				return null;
			string s = "";
			foreach (FieldInfo f in fs) {
				object x = f.GetValue(v);
				if (nested(x) || x is IEnumerable && !(x is string))
					return null;
				if (!f.IsDefined(typeof(HideInInspector), true))
					s += (s == "" ? "" : ", ") + f.Name + " " + text(x);
			}
			return "{" + s + "}";
		}

		// A [Serializable] class or struct of the game shows its own fields, as the inspector folds them out.
		static bool nested(object v)
		{
			if (v == null || v is UnityEngine.Object || v is string || v is IEnumerable)
				return false;
			Type t = v.GetType();
			return t.Namespace != "UnityEngine" && !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static string text(object v)
		{
			if (v == null)
				return "None";
			if (v is UnityEngine.Object)
				return ((UnityEngine.Object)v).name + " (" + v.GetType().Name + ")";
			if (v is string)
				return "\"" + v + "\"";
			if (v is IEnumerable) {
				string s = "";
				int n = 0;
				foreach (object e in (IEnumerable)v) {
					if (n < 8)
						s += (n == 0 ? "" : ", ") + (nested(e) ? e.GetType().Name : text(e));
					n++;
				}
				return "[" + n + "] " + s + (n > 8 ? ", ..." : "");
			}
			return v.ToString();
		}
	}
}
