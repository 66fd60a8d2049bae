/*
 * Persists across scene loads and hides the object of flagPlaceHolder_transform on wake; flags
 * read that transform's position and rotation.
 */
using UnityEngine;

public class FlagPlaceHolder : MonoBehaviour {

	public Transform flagPlaceHolder_transform;

	void Start () {
	
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		if(flagPlaceHolder_transform.gameObject != null)
		{
			flagPlaceHolder_transform.gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}


}
