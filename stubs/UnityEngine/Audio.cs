// Stand-in for the Unity engine's audio: nothing sounds; what was played, and at what volume, is
// recorded for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public static readonly List<string> played = new List<string>();
		public float volume = 1;
		public AudioClip clip;
		public bool loop;
		bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			played.Add(clip.name + " " + volume.ToString("0.##"));
		}

		public void Stop() { playing = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			played.Add(clip.name + " " + (volume * volumeScale).ToString("0.##"));
		}
	}
}
