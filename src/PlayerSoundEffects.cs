using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerSoundEffects : MonoBehaviour {

    public AudioClip[] deathSounds;

    AudioSource audioSource;

    void OnEnable () {
        audioSource = GetComponent<AudioSource>();
	}

    public void PlayDeathSound () {
        // Picks one clip uniformly; Range's upper bound is exclusive, so the index stays within
        // the array. It plays from a point of its own, heard to its end after the player is out.
        AudioSource.PlayClipAtPoint(deathSounds[UnityEngine.Random.Range(0, deathSounds.Length)], transform.position);
    }
}
