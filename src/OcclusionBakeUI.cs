/*
 * Drives a Unity baking panel: its button handlers forward each click to the assigned
 * OcclusionBaking object, while SetProgress and SetEstimatedTime write status text into the
 * panel's labels. The occlusionBaking property must be set before any button handler runs, since
 * every handler dereferences it without a check.
 */
using UnityEngine;
using UnityEngine.UI;

public class OcclusionBakeUI : MonoBehaviour {


	public GameObject buttonStartAnewGO;

	public GameObject buttonContinueAnewGO;

	public InputField fileLocation;

	public InputField targetFPS;

	public GameObject buttonPauseGO;

	public GameObject buttonPlayGO;




	public Image progress;

	public Text progressPrecent;

	public Text estimatedTimeHour;

	public Text estimatedTimeMin;

	OcclusionBaking _occlusionBaking;

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	public void SetProgress(float percentage)
	{
		progressPrecent.text = string.Empty + percentage + " %";
	}

	public void SetEstimatedTime(int minutes)
	{
		// Splits the minutes into whole hours and the remainder, so 135 gives "2h" and "15m".
		estimatedTimeHour.text = string.Empty + minutes/60 + "h";
		estimatedTimeMin.text = string.Empty + minutes%60 + "m";
	}

	public OcclusionBaking occlusionBaking
	{
		get{ return _occlusionBaking; }
		set {_occlusionBaking = value; }
	}

	

	public void OnCreateNewFileClicked()
	{
		_occlusionBaking.OnCreateNewFileClicked();
	}

	
	public void OnStartClicked()
	{
		_occlusionBaking.OnStartClicked();
	}

	public void OnContinueClicked()
	{
		_occlusionBaking.OnContinueClicked();
	}

	
	public void OnPauseClicked()
	{
		_occlusionBaking.OnPauseClicked();
	}

	public void OnApplyTargetFPSClicked()
	{
		float tmp = 0f;
		// Text that fails to parse leaves the current target FPS unchanged.
		if (float.TryParse(targetFPS.text, out tmp)) {
			_occlusionBaking.settings.targetFPS = float.Parse (targetFPS.text);
		}
	}














	void Awake () {
		
	}

	void Start () {
		
	}
	
}
