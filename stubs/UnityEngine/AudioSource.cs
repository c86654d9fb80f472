// Stand-in for the Unity engine (not rebuilt): AudioSource – keeps its settings and whether it plays; makes no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1f;
		public float pitch = 1f;
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}
