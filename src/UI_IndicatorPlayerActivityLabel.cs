using UnityEngine;
using UnityEngine.UI;

public class UI_IndicatorPlayerActivityLabel : MonoBehaviour {

	public GameObject label;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	/// <summary>
	/// Switches only the inner label. The slot object itself is left as it is.
	/// </summary>
	public void SetActive(bool isAcive)
	{
		label.gameObject.SetActive (isAcive);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
