/*
 * Hub for the in-match indicators: on Awake it hands itself to the HP and activity indicators and
 * takes the game controller from the play menu. SetDamage maps a hit direction to one of four
 * damage markers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_IndicatorsController : MonoBehaviour
{
	public UI_PlayMenuController UI_playMenu;

	public UI_DamageIndicator UI_damage;
	public UI_PlayMessages UI_playMessages;
	public UI_IndicatorTimer UI_Timer;
	public UI_IndicatorHp UI_indHP;
	public UI_IndicatorPlayerActivityController UI_IndicatorPlayerActivity;

	[HideInInspector]
	public GameController GC;
	[HideInInspector]
	public PlayerController pController;



	void Awake()
	{
		UI_indHP.UI_indicators = this;
		UI_IndicatorPlayerActivity.UI_indicator = this;

		GC = UI_playMenu.GC;
	}

	void Start ()
	{
		
	}

	public void SetDamage(Vector3 damageDirection, Vector3 playerDirection)
	{
		Vector3 vecDam = new Vector3 (damageDirection.x, 0f, damageDirection.z);
		Vector3 vecPlayer = new Vector3 (playerDirection.x, 0f, playerDirection.z);

		// The damage direction is flipped and both vectors are flattened to the ground plane, so
		// the angle points toward where the hit came from.
		vecDam *= -1f;
		float angle = Vector3.Angle (vecPlayer, vecDam);
		// The sign of the cross product's y separates left from right, which gives a signed angle
		// from -180 to 180. For example, 90 calls Rigth and -170 calls Bottom, and a boundary such
		// as exactly 45 goes to the first range that matches, Top.
		float sign = Mathf.Sign (Vector3.Cross (vecPlayer, vecDam).y);
		float result = angle * sign;
		if (result >= -45 && result <= 45) {
			UI_damage.Top ();
			return;
		}

		if (result >= 45 && result <= 135) {
			UI_damage.Rigth ();
			return;
		}

		if (result >= -135 && result <= -45) {
			UI_damage.Left ();
			return;
		}

		if (result >= 135 || result <= -135) {
			UI_damage.Bottom ();
			return;
		}
	}

	void Update ()
	{

	}
}
