/*
 * Base hint component: Show and Hide call the overridable OnShow and OnFinish hooks, and IsToShow
 * returns false unless a subclass overrides it. Awake runs OnAwake, which is empty here.
 */
using UnityEngine;

public class Hint : MonoBehaviour  {
    public int initilalPriority;
    public int priority;

    protected virtual void Awake()
    {
        OnAwake();
    }

    private void OnAwake()
    {

    }
    	
	// Use this for initialization
    private void Start()
    {
	}
	
	// Update is called once per frame
    private void Update()
    {
	}

    public void IncPriority(int dPriority) { 
        
    }

    public virtual void Show() {

        OnShow();
    }

    public virtual bool IsToShow() {
        return false;
    }

    public virtual void Hide () {
        OnFinish();
    }

    protected virtual void OnShow (){ }

    protected virtual void OnFinish() { }
}
