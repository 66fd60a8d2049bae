using UnityEngine;

/// <summary>
/// A character's body going limp: the animator stops and the bone hit is pushed along the shot.
/// </summary>
public class RagdollController : MonoBehaviour
{
    public CharacterRagdollDefinition ragdoll;

    /// <summary>
    /// The bone of that number among the ragdoll's target bones takes the force as an impulse.
    /// </summary>
    public void Fall(int boneID, Vector3 dir, float force, PlayerController.FallType type)
    {
        GetComponent<Animator>().enabled = false;
        ragdoll.targetBones[boneID].GetComponent<Rigidbody>().AddForce(dir * force, ForceMode.Impulse);
    }
}
