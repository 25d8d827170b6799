// Stand-in for the Unity engine's AudioClip, AudioSource and AudioListener, written for this project from
// the way the game calls them. The audio device prints a line for every clip that starts playing.
using System;
using System.Globalization;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		internal AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pan, pitch = 1f;
		public bool loop;
		bool playing;
		float startedAt;

		// Seconds of the clip played so far: real time (the device ignores timeScale), paced by pitch.
		float Played { get { return (Time.realtimeSinceStartup - startedAt) * Math.Abs(pitch); } }
		public bool isPlaying { get { return playing && clip != null && (loop || pitch == 0 || Played < clip.length); } }
		public float time { get { return !isPlaying ? 0f : loop && clip.length > 0 ? Played % clip.length : Played; } }

		public void Play()
		{
			if (clip == null) return;
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "Audio: {0} volume {1:F2} pan {2:F2} pitch {3:F2}", clip.name, volume, pan, pitch));
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}
}
