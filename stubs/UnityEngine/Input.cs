// Stand-in for the Unity engine: Input (keys, mouse, axes, touches), Screen (1024x768) and QualitySettings. Input is
// fed by the host between frames (Input.SetKey, SetMouseButton, SetMousePosition, SetAxis, SetTouches).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Ended = 3
	}

	public struct Touch
	{
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase, int tapCount)
		{
			this.position = position;
			this.deltaPosition = deltaPosition;
			this.phase = phase;
			this.tapCount = tapCount;
		}

		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
		public int tapCount { get; }
	}

	// Unity's value for the one key the game asks for by KeyCode.
	public enum KeyCode
	{
		Escape = 27
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>();
		static HashSet<string> heldLastFrame = new HashSet<string>();
		static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		static readonly bool[] buttons = new bool[3];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];

		internal static void Reset()
		{
			held.Clear(); heldLastFrame.Clear(); down.Clear(); up.Clear(); axes.Clear();
			for (int i = 0; i < 3; i++) buttons[i] = false;
			mousePosition = Vector3.zero;
			touches = new Touch[0];
		}

		// At the start of every frame: what went down or up since the last one.
		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			foreach (string k in held) if (!heldLastFrame.Contains(k)) down.Add(k);
			foreach (string k in heldLastFrame) if (!held.Contains(k)) up.Add(k);
			heldLastFrame = new HashSet<string>(held);
		}

		// Unity key names: "escape", "up", "p", "1", ...
		public static void SetKey(string name, bool isHeld)
		{
			if (isHeld) held.Add(name); else held.Remove(name);
		}
		public static void SetMouseButton(int button, bool isHeld) { buttons[button] = isHeld; }
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		// The fingers on the screen this frame (none: no arguments).
		public static void SetTouches(params Touch[] current) { touches = current; }

		/// <summary>
		/// An unknown key name gives false here, while Unity throws for a name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }

		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static Vector3 mousePosition { get; private set; }

		/// <summary>
		/// An axis that was never set gives 0 here, while Unity throws for an axis name that is not
		/// set up.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static Gyroscope gyro { get; } = new Gyroscope();
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class QualitySettings
	{
		static int level = 1;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}
}
