/*
 * Weapon progress panel for ARM and sniper duel matches. It registers itself as the static
 * instance and shows itself on play menu initialization only for those match types. Its setters
 * change the next weapon icon, the fill bar and the kill counters for the last weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_NextWeaponPanel : MonoBehaviour {

	public static UI_NextWeaponPanel instance;

	public Image imgWeapon;
	public Slider barImg;
	public Color colorBarNormal;
	public Color colorBarFilled;
	public Color colorBarHeader;
	public GameObject lastWeaponPanel;
	public Animator animatorLastWeapon;
	public RuntimeAnimatorController animControllerLastWeapon;
	public Text curKillCount;
	public Text nextKillCount;
	public Text overallKillCount;

	void Awake()
	{
		instance = this;

		// UI_PlayMenuController.instance has to be set already when this Awake runs.
		UI_PlayMenuController.instance.onInitialize += Initialize;
	}

	public void Initialize()
	{
		if (GameController.instance.matchType == MatchType.ARM || GameController.instance.matchType == MatchType.SniperDuel)
		{
			lastWeaponPanel.SetActive(false);
			gameObject.SetActive(true);
		} else {
			gameObject.SetActive(false);
		}
	}

	public void SetFillAmount(float coeff)
	{
		barImg.value = coeff;
	}

	public void OnLastWeaponGot()
	{
		// The last-weapon panel is shown only in ARM, not in sniper duel.
		if ( GameController.instance.matchType == MatchType.ARM )
			lastWeaponPanel.SetActive (true);
	}

	public void OnKilledWithLastWeapon(int count, int overall)
	{
		// Clearing the animator controller and assigning it again restarts the last-weapon
		// animation from the beginning.
		animatorLastWeapon.runtimeAnimatorController = null;
		animatorLastWeapon.runtimeAnimatorController = animControllerLastWeapon;
		// count is the new kill total, so the current label shows the number before it. For
		// example, 3 shows 2 and 3.
		curKillCount.text = string.Empty + (count - 1);
		nextKillCount.text = string.Empty + count;
		overallKillCount.text = string.Empty + overall;
	}

	public void SetWeapon(int weponNO)
	{
		imgWeapon.sprite = PrefabContainer.instance.GetWeaponIcon (weponNO);
		SetFillAmount (0f);
	}

	// Use this for initialization
	void Start () {
	
	}
	

	void Update () {
	
	}
}
