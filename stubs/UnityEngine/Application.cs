// Stand-in for the Unity engine: Application (level loading through the Engine's scene registry, platform, quit).
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Always Android in this stub, while Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate = -1;

		public static void LoadLevel(int index) { Engine.RequestLoad(index, null, null); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), name, null); }
		public static AsyncOperation LoadLevelAsync(int index) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(index, null, op); return op; }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Engine.RequestLoad(Engine.SceneIndex(name), name, op); return op; }

		public static void Quit() { Engine.QuitRequested = true; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int level;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}
}
