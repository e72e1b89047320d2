// Unity engine stand-in: AudioSource and AudioClip as data holders (there is no audio output).
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;

		public void Play() { }
		public void Play(ulong delay) { }
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { }
	}
}
