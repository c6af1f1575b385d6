// Stand-in for the Unity engine: Debug (log lines go to Engine.Out; a release build).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Engine.Out.WriteLine(message ?? "Null"); }
		public static void LogWarning(object message) { Engine.Out.WriteLine("[warning] " + message); }
		public static void LogError(object message) { Engine.Out.WriteLine("[log error] " + message); }
		public static void LogException(Exception exception) { Engine.Out.WriteLine("[log exception] " + exception.GetType().Name + ": " + exception.Message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
	}
}
