// Stand-in for the Unity engine: Texture2D, a blank placeholder.
namespace UnityEngine
{
	public class Texture2D : Object
	{
		public Texture2D(int w, int h) { }
	}
}
