/*
 * Keeps this object active only when the match type is Flag.
 */
using UnityEngine;

public class FlagPlatform : MonoBehaviour {


	void Awake()
	{
		gameObject.SetActive(GameController.instance.matchType == MatchType.Flag);
	}
}
