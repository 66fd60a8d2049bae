/*
 * Tracks the character's upper-body action; only OnReloadStarted changes it, to Reloading, and it
 * starts as Aiming, the enum's first value.
 */
using UnityEngine;

public class PlayerAnimatorStateTrace : MonoBehaviour {
    public enum UpperBodyState
    {
        Aiming,Reloading,Grenade,Switching
    }
    public UpperBodyState upperBodyState;
    public void OnReloadStarted()
    {
        upperBodyState = UpperBodyState.Reloading;
    }
    public void OnSwitchStarted()
    {
    }
    public void OnAimStarted()
    {
    }
    public void OnGrenadeStarted()
    {
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
