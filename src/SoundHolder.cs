/*
 * Holds inspector-set arrays of audio clips, one array per character action.
 */
using UnityEngine;

public class SoundHolder : MonoBehaviour {
    public AudioClip[] attackSounds;
    public AudioClip[] defendSounds;
    public AudioClip[] hitSounds;
    public AudioClip[] deathSounds;
    public AudioClip[] effortSounds;
}
