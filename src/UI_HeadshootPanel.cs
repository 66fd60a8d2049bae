/*
 * Shows a headshot notice for 1.5 seconds, plus a one-time +3 points pop-up timePointShow seconds
 * after each Show. Every Show resets that pop-up's timer.
 */
using UnityEngine;

public class UI_HeadshootPanel : UI_Window 
{
	public UI_AddPointPanel addPointsPanel;
	public float timePointShow;

	private float timeStartFixed;
	private bool isAddPoitsShown;

    public override void Awake()
    {
    	base.Awake();
    }

    public override void Start()
    {
    	base.Start();
    }

    public override void Show()
    {
    	isAddPoitsShown = false;
    	timeStartFixed = Time.time;
        SetWindowLifetime(1.5f);
    	base.Show();
    }

    public override void Update()
    {
    	if(!isAddPoitsShown && Time.time - timeStartFixed > timePointShow)
    	{
    		isAddPoitsShown = true;
    		addPointsPanel.SetPoints(3);
    	}
    	base.Update();
    }
}
