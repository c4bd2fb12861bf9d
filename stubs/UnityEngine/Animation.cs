// Stand-in for the Unity engine (UnityEngine): only what the game's scripts and the start call.
// Clips carry only a length and events: there is nothing to animate in blank art.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	/// <summary>Only its end time counts: blank art has nothing for a curve to move.</summary>
	public sealed class AnimationCurve
	{
		internal float mEndTime;
		/// <summary>
		/// Only the end time is kept, unlike Unity, which keeps both keys and evaluates the curve
		/// between them.
		/// </summary>
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) { return new AnimationCurve { mEndTime = timeEnd }; }
	}

	/// <summary>A clip is as long as its longest curve.</summary>
	public sealed class AnimationClip : Object
	{
		public float length { get; private set; }
		public WrapMode wrapMode;
		internal List<AnimationEvent> mEvents = new List<AnimationEvent>();

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { length = Math.Max(length, curve.mEndTime); }
		public void AddEvent(AnimationEvent evt) { mEvents.Add(evt); }
	}

	[Serializable]
	public sealed class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1.0f;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
		internal float mLastTime;
	}

	/// <summary>Named clips; a playing clip advances by its speed each frame, fires its events and stops at its end unless it loops.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> mStates = new List<AnimationState>();

		void Start()
		{
			if (playAutomatically) Play();
		}

		/// <summary>Host: adds a clip (the first becomes the default clip).</summary>
		public void AddClip(AnimationClip iClip, string newName)
		{
			iClip.name = newName;
			mStates.Add(new AnimationState { clip = iClip, name = newName, wrapMode = iClip.wrapMode });
			if (clip == null) clip = iClip;
		}

		public AnimationState this[string name]
		{
			get { return mStates.Find(s => s.name == name); }
		}
		public IEnumerator GetEnumerator() { return mStates.ToArray().GetEnumerator(); }

		public bool isPlaying { get { return mStates.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null) return false;
			foreach (AnimationState other in mStates) if (other != state) Rewind(other);
			if (!state.enabled)
			{
				state.enabled = true;
				state.time = 0.0f;
				state.mLastTime = -1.0f;
			}
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// The fade length is ignored and the clip starts at once, unlike Unity, which blends the
		/// clips over fadeLength.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop() { foreach (AnimationState s in mStates) Rewind(s); }
		static void Rewind(AnimationState s) { s.enabled = false; s.time = 0.0f; }

		void Update()
		{
			foreach (AnimationState state in mStates.ToArray())
			{
				if (!state.enabled) continue;
				state.time += Time.deltaTime * state.speed;
				float from = state.mLastTime, to = Mathf.Min(state.time, state.length);
				state.mLastTime = to;
				foreach (AnimationEvent e in state.clip.mEvents.ToArray())
				{
					if (e.time > from && e.time <= to) gameObject.SendMessage(e.functionName, null, SendMessageOptions.DontRequireReceiver);
				}
				if (state.time < state.length || !state.enabled) continue;
				if (state.wrapMode == WrapMode.Loop)
				{
					state.time = state.length > 0.0f ? state.time % state.length : 0.0f;
					state.mLastTime = -1.0f;
				}
				else if (state.wrapMode != WrapMode.ClampForever)
				{
					Rewind(state);
				}
			}
		}
	}
}
