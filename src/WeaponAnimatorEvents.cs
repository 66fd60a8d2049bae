using UnityEngine;

/// <summary>
/// Base of a weapon's own animation events, which GunController hands on from the rig's animator;
/// the weapon's Animator is the one they drive.
/// </summary>
public class WeaponAnimatorEvents : MonoBehaviour
{
    protected Animator animator;

    public virtual void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public virtual void SwitchPoint(string action)
    {
    }

    public virtual void ReloadPoint(string action)
    {
    }
}
