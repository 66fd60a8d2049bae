/*
 * The base class for windows arbitrated by UI_WindwosManager, which registers each one in Awake
 * and starts it inactive. Show asks the manager to activate the window, which may instead stay
 * queued, and restarts its animation. Hide runs the one-shot hide handlers, deactivates the window
 * and lets the manager restore a queued window. Update closes the window by its lifetime mode:
 * Permanent waits for Hide, Lifetime closes after timePeriod seconds, PerFrame closes on an update
 * with no renewal.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class UI_Window : MonoBehaviour 
{
	public delegate void OnHide();
	

	public enum WindowLifetime { Permanent, Lifetime, PerFrame }
    public enum SlotType {Upper, Middle, Bottom}

    protected Animator animator;
    public RuntimeAnimatorController controllerAnimator;

    protected WindowLifetime lifetimeType;

    protected float timeFix;
    protected float timePeriod;

    [HideInInspector]
    public bool isOverlayEqual = true;
    /// <summary>
    /// Lower values win: the manager sets its canvas group priority to the smallest priority among
    /// the windows it shows.
    /// </summary>
    public int priority = UI_WindwosManager.DEFAULT_PRIORITY;


    [HideInInspector]
	public bool isQueued;
    protected bool isSetForFrame;
    protected bool wasSetForFrame;

	public int rank;
	public SlotType slotType;

	[HideInInspector]
	public bool isActive;

	private OnHide hideHandlers;
	
	public event OnHide onHide
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            hideHandlers += value;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            hideHandlers -= value;
        }
    }

    public virtual void Awake()
    {
        // UI_WindwosManager.instance must already be set, and slotType must be final here, because
        // the window is filed into that slot only once.
        UI_WindwosManager.instance.AddWindow(this);
        animator = GetComponent<Animator>();
    	gameObject.SetActive(false);
    }

    public virtual void Start()
    {
    }

    public void SetWindowLifetime(float time)
    {
    	timeFix = Time.time;
    	timePeriod = time;
    	lifetimeType = WindowLifetime.Lifetime;
    }

    public void SetWindowmLifeType(WindowLifetime type)
    {
    	lifetimeType = type;

    	if(type == WindowLifetime.PerFrame)
    		isSetForFrame = wasSetForFrame = true;

    	
    }

    /// <summary>
    /// Keeps isActive in step with the object; the manager reads isActive, not the object.
    /// </summary>
    public void SetActive(bool isEnabled)
    {
        AppLogger.Log("setting actime " + gameObject.ToString()+ "  "+ isEnabled );
        gameObject.SetActive(isEnabled);

        isActive = isEnabled;
    }

	public virtual void Show()
    {      
        UI_WindwosManager.instance.ShowWindow(this);
        if (controllerAnimator != null)
        {
            if (animator != null)
            {
                
            }
            animator = GetComponent<Animator>();
            if(animator == null)
            {
                animator = gameObject.AddComponent<Animator>();
            }
            // The controller is reassigned on every Show, so the animation starts over.
            animator.runtimeAnimatorController = null;
            animator.runtimeAnimatorController = controllerAnimator;
            animator.SetBool("Show", true);
        }
    }

    public virtual void Hide()
    {
    	if(hideHandlers != null)
    		hideHandlers();
        // Handlers run once and are then dropped, so a subscriber must add itself again for each
        // show.
        hideHandlers = null;
    	SetActive(false);
    	// A window shown later without setting a lifetime then stays up until it is hidden.
    	lifetimeType = WindowLifetime.Permanent;
        UI_WindwosManager.instance.HideWindow(this);
        if (animator != null)
        {
            
        }
        
    }

    public virtual void Update()
    {
    	if(isActive && lifetimeType == WindowLifetime.PerFrame)
    	{
    		
    		// A renewal sets both marks, and this update clears isSetForFrame. The next update
    		// without a renewal finds only wasSetForFrame set and hides the window.
    		if(!isSetForFrame && wasSetForFrame)
    		{
    			Hide();
    		}

    		if(!isSetForFrame)
    			wasSetForFrame = false;

    		if(isSetForFrame)
    			isSetForFrame = false;

    		isSetForFrame = false;
    	}
    		
    	// timeFix is a clock time. A window that was queued and later restored is hidden on its
    	// first update if its period ran out meanwhile.
    	if(isActive && lifetimeType == WindowLifetime.Lifetime && Time.time - timeFix > timePeriod)
    	{
    		Hide();
    	}
    }

}
