/*
 * Displays a coin drop popup: Show activates the object, writes the coin count and multiplier into
 * two text labels, and restarts its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SHRCoinDrop : MonoBehaviour
{
    Animator animator;
    public RuntimeAnimatorController animController;
    public float timeWaitDuration;
    bool isToDrop;

    float timeFixed;

    public Text textCoins;
    public Text textMult;

	void Awake()
	{
        animator = GetComponent<Animator>();
	}

	public void Show (int coins, int mult) 
	{
        this.gameObject.SetActive(true);
        animator = GetComponent<Animator>();
        textCoins.text = "" + coins;
        textMult.text = "" + mult;
        // Clearing the controller first makes the reassignment restart the animation from its
        // beginning.
        animator.runtimeAnimatorController = null;
        animator.runtimeAnimatorController = animController;
	}
	
	void Start () 
	{

	}
	

	void Update () 
	{


	}
}
