// Stand-in for the game engine (not the engine): Input read by the scripts, set by the host (tests, example).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		A = 97, D = 100, S = 115, W = 119,
		RightArrow = 275, LeftArrow = 276,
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
