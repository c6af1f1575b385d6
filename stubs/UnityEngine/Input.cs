// Stand-in for the Unity engine: Input, fed by the host (axes, mouse buttons, one touch).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static partial class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static readonly List<Touch> touches = new List<Touch>();

		// ---- host side ----
		public static void SetAxis(string name, float v) { axes[name] = v; }
		public static void SetMouseButton(int b, bool isHeld)
		{
			if (held[b] == isHeld) return;
			held[b] = isHeld;
			if (isHeld) down[b] = true; else up[b] = true;
		}
		public static void SetTouch(TouchPhase phase, Vector2 pos)
		{
			touches.Clear();
			touches.Add(new Touch { phase = phase, position = pos });
		}
		public static void ClearTouches() { touches.Clear(); }

		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) down[i] = up[i] = false;
		}
		internal static void Reset()
		{
			axes.Clear(); touches.Clear();
			for (int i = 0; i < 3; i++) held[i] = down[i] = up[i] = false;
		}

		// ---- game side ----
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// Only buttons 0, 1 and 2 exist here, so a higher index throws IndexOutOfRangeException,
		/// while Unity also reads buttons 3 to 6.
		/// </summary>
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}
}
