using UnityEngine;

/// <summary>
/// A rifle's magazine: held in the left hand during a reload, then thrown away, when its Rigidbody
/// stops being kinematic and physics takes it.
/// </summary>
public class MagazineController : MonoBehaviour
{
    public void AttachHand(Transform hand)
    {
        transform.SetParent(hand, false);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void Throw()
    {
        transform.SetParent(null, true);
        GetComponent<Rigidbody>().isKinematic = false;
    }
}
