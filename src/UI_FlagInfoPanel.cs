/*
 * Announces flag events (dropped, lost or captured). Each event turns on its own icon, tints it by
 * team where a side is given, and shows the panel for three seconds. A capture by the local player
 * also schedules a one-time +5 pop-up timePointShow seconds later, run from Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_FlagInfoPanel : UI_Window 
{
	public Text textInfo;
	public GameObject imgCaptured;
	public GameObject imgDropped;
	public GameObject imgLost;

	public Color colorCT;
	public Color colorTR;

	public UI_AddPointPanel addPointsPanel;
	public float timePointShow;

	private float timeStartFixed;
	/// <summary>
	/// Starts true, so no pop-up is pending until the player's own capture clears it.
	/// </summary>
	private bool isAddPoitsShown = true;

    private void Init()
    {
    	imgCaptured.SetActive(false);
    	imgLost.SetActive(false);
    	imgDropped.SetActive(false);
    	addPointsPanel.gameObject.SetActive(false);
    }

    public override void Awake()
    {
    	base.Awake();
    }

    public void OnDropped(PlayerSide side)
    {
    	// Clears the icons and pop-up left by an earlier event, so only this event's icon shows.
    	Init();
    	
    	imgDropped.SetActive(true);
    	imgDropped.GetComponent<Image>().color = side == PlayerSide.CT?colorCT : colorTR ;
    	textInfo.text = "Dropped";
    	Show();
    }

    public void OnLostFalg()
    {
    	Init();
    	imgLost.SetActive(true);
    	textInfo.text = "Lost";
    	Show();
    }

    public void OnCaptured(bool isMine, PlayerSide side)
    {
    	Init();
    	timeStartFixed = Time.time;
        if(isMine)
            isAddPoitsShown = false;

    	imgCaptured.SetActive(true);
    	imgCaptured.GetComponent<Image>().color = side == PlayerSide.CT?colorCT : colorTR ;
    	textInfo.text = "Captured";
    	Show();
    }


    public override void Start()
    {
    	base.Start();
    }

    public override void Show()
    {
        SetWindowLifetime(3f);
    	base.Show();
    }

    public override void Hide()
    {
    	base.Hide();
    }

    public override void Update()
    {
    	// Update runs only while the panel's object is active. If timePointShow is longer than the
    	// three-second lifetime, the pop-up stays pending until the panel is shown again.
    	if(!isAddPoitsShown && Time.time - timeStartFixed > timePointShow)
    	{
    		isAddPoitsShown = true;
    		addPointsPanel.SetPoints(5);
    	}
    	base.Update();
    }
}
