/*
 * Pairs an audio clip with its playback volume, which defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class SoundClip{
    public AudioClip clip;
    public float volume = 1;
}
