// Stand-in for the Unity engine (UnityEngine): sound clips, sources and the listener. No sound is
// made: a source keeps what it plays and for how long (a clip's length from when it started).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal AudioClip() { }

		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.samples = lengthSamples;
			c.frequency = frequency;
			return c;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		private bool playing;
		private float startedAt;
		private float startOffset;

		private static float Now { get { return Time.unscaledTime; } }

		private float Elapsed { get { return startOffset + (Now - startedAt) * pitch; } }

		private void OnEnable()
		{
			if (playOnAwake && clip != null)
				Play();
		}

		private void OnDisable()
		{
			Stop();
		}

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && (clip == null || Elapsed >= clip.length))
				{
					playing = false;
					startOffset = 0f;
				}
				return playing;
			}
		}

		// The play position in seconds; set before Play it is where Play starts.
		public float time
		{
			get
			{
				if (!isPlaying || !playing)
					return startOffset;
				float t = Elapsed;
				return loop && clip.length > 0f ? t % clip.length : t;
			}
			set
			{
				startOffset = value;
				startedAt = Now;
			}
		}

		public void Play()
		{
			if (clip == null)
				return;
			if (startOffset >= clip.length)
				startOffset = 0f;
			playing = true;
			startedAt = Now;
		}

		public void Stop()
		{
			playing = false;
			startOffset = 0f;
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
