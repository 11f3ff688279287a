// Stand-in for the Unity engine (UnityEngine): the legacy Animation component, its states and clips.
// No curves are sampled; a state only keeps time. A clip the object does not know yet (the scene's
// clips are not part of the code) is taken on first use with a length of 1 s.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Loop = 2, Default = 0 }

	public class AnimationClip : Object
	{
		// The stand-in's own constructor (the engine builds clips from assets): a clip of a known length.
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; private set; }
		public WrapMode wrapMode = WrapMode.Default;
	}

	public class AnimationState
	{
		internal Animation owner;
		private float clock;
		private float mTime;
		private float mSpeed = 1f;
		private bool mEnabled;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
			clock = Time.time;
		}

		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public float weight = 1f;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }

		// Brings the time up to now; time moves only while the state plays and its component runs.
		internal void Advance()
		{
			float now = Time.time;
			if (mEnabled && owner.ticking)
			{
				mTime += (now - clock) * mSpeed;
				bool once = wrapMode == WrapMode.Default;
				if (once && (mSpeed > 0f ? mTime >= length : mSpeed < 0f && mTime <= 0f))
				{
					mEnabled = false;
					mTime = 0f;
				}
			}
			clock = now;
		}

		public bool enabled
		{
			get { Advance(); return mEnabled; }
			set { Advance(); mEnabled = value; }
		}

		public float speed
		{
			get { return mSpeed; }
			set { Advance(); mSpeed = value; }
		}

		public float time
		{
			get { Advance(); return mTime; }
			set { Advance(); mTime = value; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 1f; }
			set { time = value * length; }
		}

		internal AnimationState CopyFor(Animation other)
		{
			AnimationState s = new AnimationState(other, clip, name);
			s.mSpeed = mSpeed;
			s.weight = weight;
			s.wrapMode = wrapMode;
			return s;
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		private List<AnimationState> states = new List<AnimationState>();
		internal bool ticking;

		private void Awake()
		{
			// A clone shares its original's list: it gets states of its own.
			List<AnimationState> old = states;
			states = new List<AnimationState>();
			foreach (AnimationState s in old)
				states.Add(s.CopyFor(this));
		}

		private void OnEnable()
		{
			foreach (AnimationState s in states)
				s.Advance();
			ticking = true;
		}

		private void OnDisable()
		{
			foreach (AnimationState s in states)
				s.Advance();
			ticking = false;
		}

		private AnimationState Find(string name)
		{
			foreach (AnimationState s in states)
				if (s.name == name)
					return s;
			return null;
		}

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = Find(name);
				if (s == null)
				{
					AnimationClip c = (clip != null && clip.name == name) ? clip : new AnimationClip(name, 1f);
					s = new AnimationState(this, c, name);
					states.Add(s);
				}
				return s;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			states.Add(new AnimationState(this, clip, newName));
		}

		public void RemoveClip(string clipName)
		{
			AnimationState s = Find(clipName);
			if (s != null)
				states.Remove(s);
		}

		public void Clear()
		{
			states.Clear();
		}

		public bool Play()
		{
			if (clip != null)
				return Play(clip.name);
			if (states.Count > 0)
				return Play(states[0].name);
			// The object's default clip is scene data: one named after the object stands for it.
			clip = new AnimationClip(gameObject.name, 1f);
			return Play(clip.name);
		}

		// Stops the other states; a state already playing goes on without rewinding.
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			foreach (AnimationState s in states)
				if (s != target)
					s.enabled = false;
			if (!target.enabled)
				target.time = 0f;
			target.weight = 1f;
			target.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.enabled;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationState>(states).GetEnumerator();
		}
	}
}
