// Stand-in for the engine's AudioSource and AudioClip (UnityEngine): no audio output; a source keeps its settings and knows while a clip would be playing.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		/// Length in seconds.
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		float playingUntil = float.NegativeInfinity;

		/// True while the last clip started would still sound (in real time, at this pitch).
		public bool isPlaying { get { return Time.realtimeSinceStartup < playingUntil; } }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			float end = Time.realtimeSinceStartup + clip.length / System.Math.Max(System.Math.Abs(pitch), 0.01f);
			if (end > playingUntil) playingUntil = end;
		}
	}
}
