/*
 * One leaderboard row. SetType picks whether the points text or the weapon progress panel is
 * visible. SetPlayerInfo sets the avatar, the place and the border for the local player. The
 * points and weapon setters then fill in the chosen column.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LeaderBoardItem : MonoBehaviour {

	public enum Type
	{
		Point, Weapon
	}

	public Image imgAvatar;

	public Text textPlace;
	public GameObject placeGO;

	public Text textPoints;
	public GameObject pointsGO;

	public Image imgWeapon;
	public Image imgWeaponFill;
	public GameObject weaponPanelGO;

	public GameObject borderGO;

	public Color colorTR;
	public Color colorCT;
	public Color colorWeaponNormal;
	public Color colorWeaponLast;

	public GameObject avatarCT;
	public GameObject avatarTR;
	public GameObject avatarSkull;

	[HideInInspector]
	public Type type;

	public void SetType(Type type)
	{
		this.type = type;

		// Both panels are turned off first, so changing the type never leaves the other one
		// visible.
		pointsGO.SetActive (false);
		weaponPanelGO.SetActive (false);

		if (type == Type.Point)
		{
			pointsGO.SetActive(true);
		}

		if (type == Type.Weapon)
		{
			weaponPanelGO.SetActive(true);
		}
	}

	public void SetPlayerInfo(PlayerSide side, int place, bool isPlaying, bool isMine)
	{
		avatarSkull.SetActive (false);
		avatarCT.SetActive (false);
		avatarTR.SetActive (false);

		// A player who is not playing gets the skull. Any side other than CT gets the TR avatar.
		if (isPlaying) {
			if (side == PlayerSide.CT)
			{
				avatarCT.SetActive (true);
			} else {
				avatarTR.SetActive (true);
			}
		} else {
			avatarSkull.SetActive (true);
		}

		borderGO.SetActive (isMine);
		textPlace.text = string.Empty + place;
	}

	public void SetPlayerPoints(int points)
	{
		textPoints.text = string.Empty + points;
	}

	public void SetWeaponProgress(int weaponNO, float progress)
	{
		imgWeapon.sprite = PrefabContainer.instance.GetWeaponIcon (weaponNO);
		// progress is used as an Image fill amount, so it is expected to be in the range 0 to 1.
		imgWeaponFill.fillAmount = progress;
		// The golden pistol gets the last-weapon colour.
		imgWeapon.color = (weaponNO != WeaponData.GetWeaponNo(WeaponData.Name.GoldenPistol)) ? colorWeaponNormal : colorWeaponLast; 
	}

	void Start () {
	
	}
	

	void Update () {
	
	}
}
