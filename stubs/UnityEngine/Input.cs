// Stand-in for the game engine (not the engine): Input read by the scripts, set by the host (tests, example).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53,
		A = 97, D = 100, E = 101, F = 102, Q = 113, R = 114, S = 115, W = 119,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1 = 324,
	}

	public class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<int> buttons = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		static Input() { PlayerLoop.OnReset += () => { keys.Clear(); buttons.Clear(); axes.Clear(); }; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return buttons.Contains(button); }
		/// <summary>The value the host set for the axis, 0 if none.</summary>
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }

		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetMouseButton(int button, bool down) { if (down) buttons.Add(button); else buttons.Remove(button); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
	}
}
