/*
 * Test UI that drops a ragdoll on demand, reading bone and force from input fields, then runs the
 * camera death effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_testRagdoll : MonoBehaviour {

    public RagdollController ragdollControl;

    public Transform fallDirection;

    public InputField boneIDField;
    public InputField forceField;

	public CameraOnDeathEffect camOnDeath;

	public Transform killer;

    // Use this for initialization
    void Start () {
	}

    public void OnFallClicked () {
        // int.Parse throws on empty or non-numeric text, so nothing falls then.
        int boneID = int.Parse(boneIDField.text);
        float force = float.Parse(forceField.text);
        ragdollControl.Fall (boneID, fallDirection.forward, force, PlayerController.FallType.BulletHit);

        camOnDeath.OnPlayerDied(fallDirection.forward, ragdollControl.transform, killer);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
