using UnityEngine;

public class BulletEffectSound : MonoBehaviour
{
	private AudioSource audioSource;

	private void Awake()
	{
		//Get audio source
		audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Pooled effects are re-enabled on reuse, so the sound restarts on every spawn.
	/// </summary>
	private void OnEnable()
	{
		//Play audio from the start
		audioSource.Play();
	}
}
