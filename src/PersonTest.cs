/*
 * Test harness for ragdoll hits: the isActiveRagdoll flag swaps the Animator for the ragdoll
 * hierarchy under hip, and the first LateUpdate with the Animator off pushes one bone with an
 * impulse.
 */
using UnityEngine;

public class PersonTest : MonoBehaviour {

    public bool isActiveRagdoll;
    public GameObject hip;
    public Animator animator;
    public Transform forceDir;
    public float force;
    public Rigidbody[] rBobies;
    public int targetBoneID;
    private bool isForceApplied;
	// Use this for initialization
	void Start () {
        animator = gameObject.GetComponent<Animator>();
        hip.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
        if (isActiveRagdoll)
        {
            animator.enabled = false;
        }
        else
        {
            animator.enabled = true;
            hip.SetActive(false);
            isForceApplied = false;
        }
    }
    private void LateUpdate()
    {
        if (!animator.enabled)
        {
            hip.SetActive(true);
            // Applied once per activation; clearing isActiveRagdoll resets the flag, so setting it
            // again repeats the push.
            if (!isForceApplied)
            {
                isForceApplied = true;
                rBobies[targetBoneID].AddForce(forceDir.forward * force, ForceMode.Impulse);
            }
           
        }
    }
}
