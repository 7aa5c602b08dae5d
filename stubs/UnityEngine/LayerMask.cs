// Stand-in for the Unity engine: LayerMask over a layer-name table the host fills. Not the engine.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly string[] names = new string[32];

		static LayerMask() { Reset(); }

		// The engine's built-in layers only.
		internal static void Reset() {
			Array.Clear(names);
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
		}

		public static void SetName(int layer, string name) { names[layer] = name; }

		// -1 for a name no layer has.
		public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

		// The bits of the named layers; unknown names add nothing.
		public static int GetMask(params string[] layerNames) {
			int mask = 0;
			foreach (string n in layerNames) {
				int layer = NameToLayer(n);
				if (layer >= 0) mask |= 1 << layer;
			}
			return mask;
		}
	}
}
