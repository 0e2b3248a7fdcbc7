// Stand-in for Unity 3's audio (UnityEngine is not available here): nothing is heard; an AudioSource records
// each sound it plays in `played` as "clipname volume pitch".
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public AudioClip() { }
	}

	public sealed class AudioSource : Behaviour
	{
		public List<string> played = new List<string>();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			Record(clip, volume);
			isPlaying = true;
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			Record(clip, volume * volumeScale);
		}

		void Record(AudioClip c, float v)
		{
			played.Add(c.name + " " + v.ToString(CultureInfo.InvariantCulture) + " " + pitch.ToString(CultureInfo.InvariantCulture));
		}

		internal override void CopyState(Component source)
		{
			base.CopyState(source);
			AudioSource s = (AudioSource)source;
			clip = s.clip;
			volume = s.volume;
			pitch = s.pitch;
			loop = s.loop;
			played = new List<string>();
		}
	}
}
