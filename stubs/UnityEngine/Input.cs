// Stand-in for the Unity engine: Input (held states set by the host), KeyCode, Touch, TouchPhase. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), wasHeld = new HashSet<KeyCode>();
		static bool mouseHeld, mouseWasHeld;
		static Touch[] touchList = new Touch[0];

		public static bool touchSupported { get; set; }
		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static int touchCount => touchList.Length;

		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyDown(KeyCode k) => held.Contains(k) && !wasHeld.Contains(k);
		public static bool GetKeyUp(KeyCode k) => !held.Contains(k) && wasHeld.Contains(k);

		// Only the left button (0) exists here
		public static bool GetMouseButton(int b) => b == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int b) => b == 0 && mouseHeld && !mouseWasHeld;
		public static bool GetMouseButtonUp(int b) => b == 0 && !mouseHeld && mouseWasHeld;

		// Host side
		public static void SetKey(KeyCode k, bool on) { if (on) held.Add(k); else held.Remove(k); }
		public static void SetMouse(bool on, Vector3 position) { mouseHeld = on; mousePosition = position; }
		public static void SetTouches(Touch[] t) { touchList = t; }

		// Remembers this frame's held states for the next frame's Down/Up
		public static void EndFrame() {
			wasHeld.Clear();
			wasHeld.UnionWith(held);
			mouseWasHeld = mouseHeld;
		}

		public static void Reset() {
			held.Clear(); wasHeld.Clear();
			mouseHeld = mouseWasHeld = false;
			mousePosition = Vector3.zero;
			touchList = new Touch[0];
			touchSupported = false;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Values as in Unity
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}
}
