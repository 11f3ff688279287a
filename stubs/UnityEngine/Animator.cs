// Stand-in for the Unity engine (UnityEngine): the Animator component. The controller's graph is scene
// data the code does not hold, so there are no transitions: a state is entered by Play and lasts 1 s a
// cycle; parameters are kept as set (a controller's defaults must be set by whoever builds the object).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string stateName;
		private float mNormalizedTime;

		internal AnimatorStateInfo(string stateName, float normalizedTime)
		{
			this.stateName = stateName;
			mNormalizedTime = normalizedTime;
		}

		public bool IsName(string name)
		{
			return name == stateName;
		}

		public float normalizedTime { get { return mNormalizedTime; } }
	}

	public class Animator : Behaviour
	{
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private Dictionary<string, int> ints = new Dictionary<string, int>();
		private string state = "";
		private float stateTime;
		private float clock;
		private bool ticking;

		private void Awake()
		{
			// A clone would share its original's tables: it gets tables of its own.
			bools = new Dictionary<string, bool>(bools);
			ints = new Dictionary<string, int>(ints);
		}

		private void Advance()
		{
			float now = Time.time;
			if (ticking)
				stateTime += now - clock;
			clock = now;
		}

		private void OnEnable()
		{
			Advance();
			ticking = true;
		}

		// As the engine does when an animator is switched off: it starts again from its entry
		// state with its parameters at their defaults.
		private void OnDisable()
		{
			ticking = false;
			state = "";
			stateTime = 0f;
			bools.Clear();
			ints.Clear();
		}

		public void Play(string stateName)
		{
			Advance();
			state = stateName;
			stateTime = 0f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Advance();
			return new AnimatorStateInfo(state, stateTime);
		}

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool v;
			return bools.TryGetValue(name, out v) && v;
		}

		public void SetInteger(string name, int value) { ints[name] = value; }

		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}

		// A trigger is a bool that a transition would consume; with no graph it stays set until reset.
		public void SetTrigger(string name) { bools[name] = true; }
	}
}
