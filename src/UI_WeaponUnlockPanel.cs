/*
 * A chain of unlock panels linked through nextPanel and told apart by index. Panel 0 shows a
 * single weapon itself or passes a longer list to panel 1. Panel 1 shows the first weapon and,
 * after durationConsequence seconds, has panel 2 show the second. Only the first two entries are
 * ever displayed, and the list needs at least one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_WeaponUnlockPanel : UI_Window 
{
	public Text textTitle;
	public Image iconWeapon;

	public int index;
	public UI_WeaponUnlockPanel nextPanel;
	public float durationConsequence;

	private float timeFixed;
	private bool isToShowNextItem;

	private List<WeaponData.Name> listWeapon;

    public override void Awake()
    {
    	base.Awake();
    }

    public override void Start()
    {
    	base.Start();
    }

    public void SetWeaponList(List<WeaponData.Name> listWeapon)
    {
    	this.listWeapon = listWeapon;
    	if(index == 0)
    	{
	    	if(listWeapon.Count > 1)
    		{
                if(lifetimeType == WindowLifetime.Lifetime)
                {
                    // Panel 1 takes panel 0's period only when panel 0 is in Lifetime mode.
                    nextPanel.SetWindowLifetime( timePeriod );
                }
                nextPanel.SetWeaponList(listWeapon);
	    	}
            else
            {
                Show(listWeapon[0]);
            }
    	}

    	if(index == 1)
    	{
    		Show(listWeapon[0]);
    		isToShowNextItem = true;
    		timeFixed = Time.time;
            // Extending the period makes both panels end together. With 3 and 1, panel 1 lasts 4
            // seconds, and panel 2, started at 1 second, gets 3.
            timePeriod += durationConsequence;
    	}
    }

    public void Show(WeaponData.Name wName)
    {
    	AppLogger.Log("Show@@");
    	PrefabContainer.WeaponContainer w = PrefabContainer.instance.GetWeaponItem(WeaponData.GetWeaponNo(wName));
    	textTitle.text = w.name;
        iconWeapon.sprite = w.imageIconColored;

        if(index == 2)
            isOverlayEqual = false;
    	Show();
    }


    public override void Update()
    {
    	if(isToShowNextItem && Time.time - timeFixed > durationConsequence)
    	{
    		isToShowNextItem = false;
    		nextPanel.Show(listWeapon[1]);
            if(lifetimeType == WindowLifetime.Lifetime)
            {
                nextPanel.SetWindowLifetime( timePeriod - durationConsequence);
            }

    	}
    	base.Update();
    }
}
