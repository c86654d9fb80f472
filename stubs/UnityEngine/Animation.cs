// Stand-in for the Unity engine (not rebuilt): Animation – keeps which of its states (made on first use of a name) play; animates nothing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour, IEnumerable
	{
		public WrapMode wrapMode;
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;
		bool playingDefault;

		/// <summary>
		/// An unknown name makes and keeps a new state here, where Unity gives null.
		/// </summary>
		public AnimationState this[string name] {
			get {
				AnimationState state = states.Find(s => s.name == name);
				if (state == null) {
					state = new AnimationState { name = name };
					states.Add(state);
				}
				return state;
			}
		}

		public AnimationClip clip => defaultClip ?? (defaultClip = new AnimationClip());
		public bool isPlaying => playingDefault || states.Exists(s => s.playing);

		public bool Play()
		{
			playingDefault = true;
			return true;
		}

		// Stops the others of its layer, as Unity's default play mode does.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in states) {
				if (s.layer == state.layer) {
					s.playing = false;
				}
			}
			playingDefault = false;
			state.playing = true;
			return true;
		}

		/// <summary>
		/// fadeLength is ignored: the state plays at once, where Unity fades it in over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void Blend(string animation)
		{
			this[animation].playing = true;
		}

		public void Stop()
		{
			playingDefault = false;
			states.ForEach(s => s.playing = false);
		}

		public void Stop(string name)
		{
			this[name].playing = false;
		}

		public void Rewind(string name)
		{
			this[name].time = 0f;
		}

		public bool IsPlaying(string name)
		{
			return states.Exists(s => s.name == name && s.playing);
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}

		internal override void Cloned()
		{
			states = states.ConvertAll(s => new AnimationState { name = s.name, speed = s.speed, layer = s.layer });
			playingDefault = false;
		}
	}
}
