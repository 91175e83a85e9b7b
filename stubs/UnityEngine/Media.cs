// Stand-in for the Unity engine, not the engine: clips are kept by name and only marked as playing;
// a sound that an enabled source plays is written out with its clip's name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2 }

	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public WrapMode wrapMode;
		public int layer;
		public float length;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>
		/// An unknown name throws here, where Unity gives null.
		/// </summary>
		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { length = clip.length };
		}

		public void Play(string animation)
		{
			Play(animation, PlayMode.StopSameLayer);
		}

		public void Play(string animation, PlayMode mode)
		{
			foreach (AnimationState state in states.Values)
				if (mode == PlayMode.StopAll || state.layer == states[animation].layer)
					state.playing = false;
			states[animation].playing = true;
		}

		public void CrossFade(string animation)
		{
			// This switches to the clip at once, where Unity fades between clips over time.
			Play(animation);
		}

		public void Stop()
		{
			foreach (AnimationState state in states.Values)
				state.playing = false;
		}

		public void Stop(string name)
		{
			states[name].playing = false;
		}

		public bool IsPlaying(string name)
		{
			return states.TryGetValue(name, out AnimationState state) && state.playing;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float minDistance = 1;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			// Only the clip's name is written out; volumeScale is ignored.
			if (enabled)
				Console.WriteLine("sound " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
