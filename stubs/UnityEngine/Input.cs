// Stand-in for Unity's Input: answers from values the host sets through the Set* hooks: not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static Vector3 mousePos;

		/// <summary>
		/// An axis that was never set gives 0 here, and values come back as set with no smoothing;
		/// Unity smooths axes and throws for an axis not defined in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; axes.TryGetValue(axisName, out v); return v; }
		public static bool GetButton(string buttonName) { return held.Contains("b:" + buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains("b:" + buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains("b:" + buttonName); }
		/// <summary>
		/// An unknown key or button name gives false here, unlike Unity, which throws an
		/// ArgumentException for a name it does not know.
		/// </summary>
		public static bool GetKey(string name) { return held.Contains("k:" + name); }
		public static bool GetKeyDown(string name) { return down.Contains("k:" + name); }
		public static bool GetKeyUp(string name) { return up.Contains("k:" + name); }
		public static bool GetMouseButton(int button) { return held.Contains("m:" + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("m:" + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("m:" + button); }

		// Host hooks. A press (false to true) sets Down and a release sets Up, each until the end of the frame.
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetButton(string buttonName, bool pressed) { Set("b:" + buttonName, pressed); }
		public static void SetKey(string name, bool pressed) { Set("k:" + name, pressed); }
		public static void SetMouseButton(int button, bool pressed) { Set("m:" + button, pressed); }
		public static void SetMousePosition(Vector3 position) { mousePos = position; }

		static void Set(string id, bool pressed)
		{
			if (pressed ? held.Add(id) : held.Remove(id)) (pressed ? down : up).Add(id);
		}

		internal static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void ResetAll() { axes.Clear(); held.Clear(); EndFrame(); mousePos = Vector3.zero; }
	}
}
