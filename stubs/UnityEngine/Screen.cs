// Stand-in for the Unity engine: Screen, a fixed 800x480 landscape phone screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}
}
