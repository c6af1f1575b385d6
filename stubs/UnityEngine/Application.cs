// Stand-in for the Unity engine: Application (level loading through the Engine's scene registry, platform, quit).
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;

		public static void LoadLevel(int index) { Engine.RequestLoad(index, null); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Index(name), null); }
		public static AsyncOperation LoadLevelAsync(int index) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(index, op); return op; }
		public static AsyncOperation LoadLevelAsync(string name) { return LoadLevelAsync(Index(name)); }
		static int Index(string name)
		{
			int i = Engine.SceneIndex(name);
			if (i < 0) Engine.Error("[error] Level '" + name + "' couldn't be loaded: not registered");
			return i;
		}

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
