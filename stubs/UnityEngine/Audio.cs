// Stand-in for the engine's AudioSource and AudioClip (UnityEngine): no audio output; a source keeps its settings.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		// No audio output: the sound is not played.
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
