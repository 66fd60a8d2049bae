/*
 * Plays a points pop-up. SetPoints activates the object, gives the Animator on the same object the
 * assigned controller, sets "Show", and writes the amount: 5 becomes "+5".
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_AddPointPanel : MonoBehaviour 
{
	public Text textPoints;
    public RuntimeAnimatorController animatorController;
    private Animator animator;


    private void Start()
    {
    	
    }

    public void SetPoints(int points)
    {
    	gameObject.SetActive(true);
        animator = GetComponent<Animator>();

        if(animator != null)
        {
            
        }
        animator.runtimeAnimatorController = animatorController;
        animator.SetBool("Show", true);
    	textPoints.text = "+" + points;
    }

    private void Update()
    {
    	
    }
}
