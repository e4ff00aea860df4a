// Stand-in for Unity's AudioSource and AudioClip (UnityEngine): which clip is set, volume, loop and whether it plays; no sound is made.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float startTime;
		public AudioClip clip { get; set; }
		/// <summary>
		/// Volume is kept as given here, where Unity clamps it to 0..1.
		/// </summary>
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);
		public void Play() { playing = clip != null; startTime = Time.time; }
		public void Stop() { playing = false; }
	}
}
