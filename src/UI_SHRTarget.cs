/*
 * Shows a hit on a target: OnHit activates the object, restarts its animation by clearing and
 * reassigning the controller, and moves the dot along the hit direction.
 */
using UnityEngine;

public class UI_SHRTarget : MonoBehaviour
{
    Animator animator;
    public RuntimeAnimatorController animController;

    void Start()
    {

    }

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public RectTransform dotPoint;

    public void OnHit(Vector2 dir)
    {
        this.gameObject.SetActive(true);

        animator.runtimeAnimatorController = null;
        animator.runtimeAnimatorController = animController;


        RectTransform rt = GetComponent<RectTransform>();
        float width = rt.rect.width;
        // dir is measured in rect widths, so width 200 and dir (0.5, -0.25) give a dot local
        // position of (100, -50).
        dir *= width;
        dotPoint.localPosition = dir;
    }

    void Update()
    {

    }


}
