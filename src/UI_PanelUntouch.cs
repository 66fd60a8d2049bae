/*
 * Timed window whose fill image drains from full to empty over the lifetime given to Show. The
 * same lifetime is passed to the base window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PanelUntouch : UI_Window
{
	private float timeShowFixed;
	
	public Image fillImg;
	
	private float timeUntouchable;
	private float timeStartFixed;

	bool isAddPoitsShown;
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	}

	public void Show(float lifeTime)
	{
		isAddPoitsShown = false;

		timeUntouchable = lifeTime;
		SetWindowLifetime(lifeTime);
		timeShowFixed = Time.time;
		base.Show();
	}
	
	public override void Update()
	{
		if (isActive)
		{
			float t = Time.time - timeShowFixed;
			// Clamped so the fill stays between 0 and 1 once the lifetime has passed.
			fillImg.fillAmount = Mathf.Clamp01(1f - t / timeUntouchable);
		}
		base.Update();
	}
}
