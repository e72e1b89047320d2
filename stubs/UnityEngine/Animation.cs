// Unity engine stand-in: legacy Animation; clips are names with lengths (from the view's "clips"), timed in game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;

		// Clip name to length in seconds, in the view's order; the first clip is the default one.
		Dictionary<string, float> clips = new Dictionary<string, float>();

		[System.NonSerialized] List<AnimationState> states;
		[System.NonSerialized] bool autoPlayed;

		// Built on first use, and again once the clips are filled in; a copy made by Instantiate builds its own.
		List<AnimationState> States
		{
			get
			{
				if (states == null || states.Count != clips.Count)
				{
					states = new List<AnimationState>();
					foreach (KeyValuePair<string, float> c in clips)
						states.Add(new AnimationState(this, new AnimationClip { name = c.Key, length = c.Value }));
				}
				return states;
			}
		}

		public AnimationClip clip
		{
			get { return States.Count > 0 ? States[0].clip : null; }
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.name == name)
						return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in States)
					if (s.enabled)
						return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play() { return clip != null && Play(clip.name); }

		// Stops the other clips of the same layer and starts this one; a clip already playing keeps its time.
		public bool Play(string animation)
		{
			AnimationState target = this[animation];
			if (target == null)
				return false;
			foreach (AnimationState s in States)
				if (s != target && s.layer == target.layer)
					s.Stop();
			if (!target.enabled)
			{
				target.time = 0f;
				target.enabled = true;
			}
			return true;
		}

		// Fading is not modelled: the clip starts at once.
		public void CrossFade(string animation) { Play(animation); }

		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in States)
				s.Stop();
		}

		public void Stop(string name)
		{
			AnimationState s = this[name];
			if (s != null)
				s.Stop();
		}

		internal override void EngineUpdate(float deltaTime)
		{
			if (!autoPlayed)
			{
				autoPlayed = true;
				if (playAutomatically)
					Play();
			}
			foreach (AnimationState s in States)
				if (s.enabled)
					s.Advance(deltaTime);
		}
	}

	public class AnimationState
	{
		internal readonly Animation owner;
		public readonly AnimationClip clip;
		public bool enabled;
		public float time;
		public float speed = 1f;
		public int layer;
		WrapMode m_WrapMode = WrapMode.Default;

		internal AnimationState(Animation owner, AnimationClip clip)
		{
			this.owner = owner;
			this.clip = clip;
		}

		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } }

		public WrapMode wrapMode
		{
			get { return m_WrapMode != WrapMode.Default ? m_WrapMode : owner.wrapMode; }
			set { m_WrapMode = value; }
		}

		internal void Stop()
		{
			enabled = false;
			time = 0f;
		}

		// A clip that does not loop stops at its end (ClampForever holds its last frame).
		internal void Advance(float deltaTime)
		{
			time += deltaTime * speed;
			WrapMode mode = wrapMode;
			if (time < length || mode == WrapMode.Loop || mode == WrapMode.PingPong)
				return;
			if (mode == WrapMode.ClampForever)
				time = length;
			else
				Stop();
		}
	}

	public class AnimationClip
	{
		public string name;
		public float length;
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8
	}
}
