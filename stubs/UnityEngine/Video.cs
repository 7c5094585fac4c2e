// Stand-in for the game engine (not the engine): a video player whose clock runs with the frames; no pictures.
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine.Video
{
	/// <summary>A clip is only its frame count and rate (settable here, as the host's part).</summary>
	public class VideoClip : Object
	{
		public ulong frameCount { get; set; }
		public double frameRate { get; set; } = 30.0;
		public double length { get { return frameRate > 0 ? frameCount / frameRate : 0.0; } }
	}

	/// <summary>
	/// While playing, time advances by Time.deltaTime at the end of each frame; at the clip's length a
	/// looping player starts over, another one stops with frame == frameCount. Before playback (and
	/// after Stop) frame is -1. playOnAwake starts it at the end of the frame it was enabled in.
	/// </summary>
	public class VideoPlayer : Behaviour
	{
		[NonSerialized] bool begun, autoPlayPending;
		public VideoClip clip { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isLooping { get; set; }
		[field: NonSerialized] public bool isPlaying { get; private set; }
		[field: NonSerialized] public double time { get; set; }
		public double length { get { return clip != null ? clip.length : 0.0; } }
		public ulong frameCount { get { return clip != null ? clip.frameCount : 0; } }
		public long frame
		{
			get
			{
				if (!begun) return -1;
				if (time >= length) return (long)frameCount;
				return Math.Min((long)Math.Floor(time * (clip != null ? clip.frameRate : 0.0) + 1e-6), (long)frameCount);
			}
		}

		public void Play()
		{
			if (!isActiveAndEnabled) return;
			autoPlayPending = false;
			if (begun && time >= length) time = 0;
			begun = true;
			isPlaying = true;
		}
		public void Stop() { begun = false; isPlaying = false; autoPlayPending = false; time = 0; }

		void OnEnable() { autoPlayPending = true; }
		void OnDisable() { Stop(); }

		void Advance(float dt)
		{
			if (autoPlayPending) { autoPlayPending = false; if (playOnAwake) Play(); return; }
			if (!isPlaying) return;
			time += dt;
			if (time < length) return;
			if (isLooping && length > 0) time %= length;
			else { time = length; isPlaying = false; }
		}

#pragma warning disable CA2255
		[ModuleInitializer]
		internal static void Register()
#pragma warning restore CA2255
		{
			PlayerLoop.endOfFrameSteps.Add(() =>
			{
				foreach (var vp in Scene.Behaviours().OfType<VideoPlayer>().Where(v => v.enabled).ToList()) vp.Advance(Time.deltaTime);
			});
		}
	}
}
