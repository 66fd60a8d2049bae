/*
 * Destroys its own GameObject once delay, counted down each frame, goes below zero.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
	public float delay = 1f;

	void Update()
	{
		delay -= Time.deltaTime;
		if (delay < 0)
		{
			Destroy(gameObject);
		}
	}
}
