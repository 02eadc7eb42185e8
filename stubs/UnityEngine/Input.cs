// Stand-in for the Unity engine: Input (keys, mouse, axes, touches, gyroscope), Screen and QualitySettings, all fed or
// set by the host between frames (Input.SetKey, SetMouseButton, SetMousePosition, SetAxis, SetTouches).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		readonly Vector2 m_position, m_deltaPosition;
		readonly TouchPhase m_phase;
		readonly int m_tapCount;

		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase, int tapCount)
		{
			m_position = position;
			m_deltaPosition = deltaPosition;
			m_phase = phase;
			m_tapCount = tapCount;
		}

		public Vector2 position { get { return m_position; } }
		public Vector2 deltaPosition { get { return m_deltaPosition; } }
		public TouchPhase phase { get { return m_phase; } }
		public int tapCount { get { return m_tapCount; } }
	}

	// Unity's values for the keys a host may press.
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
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
		static Gyroscope m_gyro = new Gyroscope();

		internal static void Reset()
		{
			held.Clear(); heldLastFrame.Clear(); down.Clear(); up.Clear(); axes.Clear();
			for (int i = 0; i < 3; i++) buttons[i] = false;
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			m_gyro = new Gyroscope();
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
		public static void SetTouches(params Touch[] current) { touches = current ?? new Touch[0]; }

		static string KeyName(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.Escape: return "escape";
				case KeyCode.Space: return "space";
				case KeyCode.Return: return "return";
				case KeyCode.Backspace: return "backspace";
				case KeyCode.Tab: return "tab";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
			}
			if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9) return ((int)(key - KeyCode.Alpha0)).ToString();
			return key.ToString().ToLowerInvariant();
		}

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return held.Contains(KeyName(key)); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(KeyName(key)); }
		public static bool GetKeyUp(string name) { return up.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(KeyName(key)); }

		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static Vector3 mousePosition { get; private set; }

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static Gyroscope gyro { get { return m_gyro; } }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class QualitySettings
	{
		static int level = 1;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}
}
