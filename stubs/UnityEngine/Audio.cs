// Stand-in for the game engine (not the engine): audio sources, clips and the mixer; no sound, what is played is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>Every clip passed to PlayOneShot, in order.</summary>
		[NonSerialized] public readonly List<AudioClip> OneShots = new List<AudioClip>();
		/// <summary>How many times Play started (playOnAwake included).</summary>
		[field: NonSerialized] public int PlayCount { get; private set; }
		public AudioClip clip { get; set; }
		public bool playOnAwake { get; set; } = true;
		[field: NonSerialized] public bool isPlaying { get; private set; }

		public void Play()
		{
			if (!Playable()) return;
			isPlaying = true;
			PlayCount++;
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) { Debug.LogError("PlayOneShot was called with a null AudioClip."); return; }
			if (Playable()) OneShots.Add(clip);
		}
		bool Playable()
		{
			if (isActiveAndEnabled) return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}
		// As in the engine, enabling a source with playOnAwake (re)starts its clip, and disabling stops it.
		void OnEnable() { if (playOnAwake && clip != null) Play(); }
		void OnDisable() { isPlaying = false; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
	}
}
