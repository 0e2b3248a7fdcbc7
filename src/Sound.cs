/*
 * The game's sound player. GetInstance returns the live one and, when no scene object holds one,
 * makes a "Sound" object for it, so every scene can play sounds without placing it. Effects,
 * explosions and speech are one-shots, each on its own source so that the pitch a caller sets
 * on one kind leaves the others alone; charge is a looping source for continuous sounds, such as
 * the plummet's heat and the crash's grinding and swooshing.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
	protected static Sound instance;
	public AudioSource effects;
	public AudioSource explosions;
	public AudioSource charge;
	public AudioSource speech;

	void Awake() {
		if (instance == null) {
			instance = this;
		}
		CreateSources();
	}

	public static Sound GetInstance() {
		if (instance == null) {
			instance = new GameObject("Sound").AddComponent<Sound>();
			// Makes the sources now, whether or not AddComponent has run Awake yet.
			instance.CreateSources();
		}
		return instance;
	}

	protected void CreateSources() {
		if (effects == null) {
			effects = gameObject.AddComponent<AudioSource>();
		}
		if (explosions == null) {
			explosions = gameObject.AddComponent<AudioSource>();
		}
		if (speech == null) {
			speech = gameObject.AddComponent<AudioSource>();
		}
		if (charge == null) {
			charge = gameObject.AddComponent<AudioSource>();
			charge.loop = true;
		}
	}

	public void PlaySoundEffect(AudioClip[] clips, float volume) {
		PlaySoundEffect(RandomClip(clips), volume);
	}

	public void PlaySoundEffect(AudioClip clip, float volume) {
		if (clip != null) {
			effects.PlayOneShot(clip, volume);
		}
	}

	public void PlaySoundExplosion(AudioClip[] clips, float volume) {
		PlaySoundExplosion(RandomClip(clips), volume);
	}

	public void PlaySoundExplosion(AudioClip clip, float volume) {
		if (clip != null) {
			explosions.PlayOneShot(clip, volume);
		}
	}

	/// <summary>
	/// Plays one syllable of a random clip. Its pitch wanders by up to variation either way, so a
	/// run of syllables does not repeat the same note. A volume below 0 (the end of the
	/// scientist's shock) plays silently.
	/// </summary>
	public void PlaySoundSpeech(AudioClip[] clips, float volume, float pitch, float variation) {
		AudioClip clip = RandomClip(clips);
		if (clip != null) {
			speech.pitch = pitch + (Random.value * 2 - 1) * variation;
			speech.PlayOneShot(clip, Mathf.Max(volume, 0));
		}
	}

	/// <summary>
	/// Keeps clip looping at volume; called every frame. A different clip replaces the one playing,
	/// while the same clip carries on without restarting.
	/// </summary>
	public void StartCharge(AudioClip clip, float volume) {
		if (clip == null) {
			return;
		}
		charge.volume = volume;
		if (charge.clip != clip) {
			charge.clip = clip;
			charge.Play();
		} else if (!charge.isPlaying) {
			charge.Play();
		}
	}

	protected AudioClip RandomClip(AudioClip[] clips) {
		if (clips == null || clips.Length == 0) {
			return null;
		}
		return clips[Random.Range(0, clips.Length)];
	}
}
