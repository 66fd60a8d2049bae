/*
 * Options panel that shows the stored username and sensitivity when opened and writes edits back.
 * A name edit goes to ProfileManager, and the value read back from it is copied to the profile
 * and, during a match, to the local player info. Escape or OnHide closes it and reactivates
 * backMenu when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_OptionsPanel : MonoBehaviour {

	public UnityEngine.GameObject backMenu;
	public InputField inputName;
	public Slider sliderSensiv;
	
	public void Show()
	{
		inputName.text = Singleton<ProfileManager>.Instance.GetUsername();
		sliderSensiv.value = GameOptions.sensivityCoeff;
		
		gameObject.SetActive(true);
	}

	public void OnHide()
	{
		if(backMenu != null)
		{
			backMenu.SetActive(true);
		}

		gameObject.SetActive(false);
	}

	public void OnNameChanged()
	{
		string username = inputName.text;

		Singleton<ProfileManager>.Instance.SetUsername(username);

		// Reads the name back so every copy uses what ProfileManager stored, not the raw input.
		username = Singleton<ProfileManager>.Instance.GetUsername();

		ManagerProfile.instance.name = username;

		if(GameController.instance.currentState == GCState.GameMode)
		{
			GameController.instance.playerInfoLocal.name = username;
			GameController.instance.SetPlayerInfo();
		}
	}

	public void OnSensivityChanged()
	{
		GameOptions.SetSensivity(sliderSensiv.value);
	}

	protected void ReturnBack()
	{
		OnHide();
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnHide();
		}
	}
}
