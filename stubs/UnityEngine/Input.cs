// Stand-in for the Unity engine: Input (held states set by the host), KeyCode, Touch, TouchPhase. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), wasHeld = new HashSet<KeyCode>();
		static bool mouseHeld, mouseWasHeld;
		static Touch[] touchList = new Touch[0];

		/// <summary>
		/// Settable here and false after Reset, unlike Unity, where it is read-only and reports
		/// whether the device supports touch.
		/// </summary>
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

	/// <summary>
	/// Only position and phase here, unlike Unity's Touch, which also carries fingerId,
	/// deltaPosition, tapCount and more.
	/// </summary>
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Values as in Unity
	public enum KeyCode
	{
		Escape = 27,
		Alpha1 = 49, Alpha2, Alpha3,
		A = 97, C = 99, D, E, L = 108, N = 110, P = 112, R = 114, T = 116, V = 118,
		Keypad4 = 260, Keypad5, Keypad6, Keypad8 = 264,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow
	}
}
