using UnityEngine;

/// <summary>
/// Placeholder component with no behaviour yet.
/// </summary>
public class InvnetoryNoADS : MonoBehaviour {

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
