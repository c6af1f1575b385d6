// Stand-in for the Unity engine: AudioClip (a named placeholder with a length) and AudioSource (prints what is heard).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		float playingUntil = -1f;

		public bool isPlaying { get { return playingUntil > Time.realtime + 1e-4f; } }

		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c == null) return;
			Hear(c);
			playingUntil = System.Math.Max(playingUntil, Time.realtime + c.length);
		}
		public void Stop() { playingUntil = -1f; }

		void Hear(AudioClip c)
		{
			if (!mute && enabled && gameObject.activeInHierarchy) Engine.Out.WriteLine("[sound] " + c.name);
		}
	}
}
