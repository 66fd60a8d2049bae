/*
 * Maps pistol animation event names to animator bools. The switch event point1 starts the reload,
 * and reload events point1 to point3 set releaseMag, returnTop and backTop. The flags are only set
 * true here, and unrecognised names do nothing.
 */
using UnityEngine;

public class PistolAnimatorEvents : WeaponAnimatorEvents 
{

    public override void Awake()
    {
        base.Awake();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void SwitchPoint(string action)
    {
        if (action == "point1")
        {
            animator.SetBool("reload1", true);
        }
    }

    public override void ReloadPoint(string action)
    {
        if (action == "point1")
        {
            animator.SetBool("releaseMag", true);
        }

        if (action == "point2")
        {
            animator.SetBool("returnTop", true);
        }

        if (action == "point3")
        {
            animator.SetBool("backTop", true);
        }
    }
}
