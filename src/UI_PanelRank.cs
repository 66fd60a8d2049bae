/*
 * Shows a rank's title and icon for three seconds and replaces any icon left from the previous
 * showing. An optional callback runs whenever the window hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_PanelRank : UI_Window
{

	public GameObject iconPlaceHolder;
	public Text textTitle;

	public delegate void OnHide();
	public OnHide OnHideEvent;


	GameObject iconGO;
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	}


	public void Show(Rank rank)
	{
		SetWindowLifetime (3f);
		textTitle.text = rank.nameRank;
		
		if (iconGO != null) {
			Destroy(iconGO);
		}
		
		iconGO = Rank.GetRankIconAttached(iconPlaceHolder, rank);
		base.Show();
	}

	/// <summary>
	/// Replaces any earlier callback instead of adding to it.
	/// </summary>
	public void SetEventOnHide(OnHide onHideEvent)
	{
		OnHideEvent = onHideEvent;
	}

	public override void Hide ()
	{
		if (OnHideEvent != null)
		{
			OnHideEvent();
		}
		base.Hide ();
	}

	public override void Update()
	{
		base.Update();
	}
}
