// Stand-in for the Unity engine: Time (one frame = Engine.FixedStep seconds of game time, scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		internal static double clock;   // summed in double so that 5 frames of 0.02 s read 0.1
		public static float time { get { return (float)clock; } }
		public static float timeScale = 1f;
		internal static float realtime { get { return (float)(Engine.frame * 0.02); } }
		public static float deltaTime { get { return Engine.FixedStep * timeScale; } }
	}
}
