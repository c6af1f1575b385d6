// Stand-in for the Unity engine: Texture2D, a blank placeholder.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public readonly int width, height;
		public Texture2D(int w, int h) { width = w; height = h; }
	}
}
