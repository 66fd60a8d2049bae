/*
 * Shows who killed the player: their name in team colour, their rank icon, and the weapon. The
 * weapon is shown either as an inventory skin with its colours and series name or as the plain
 * weapon with default colours. Hide destroys the rank icon that Show created.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WindowPlayerKilled : UI_Window
{

	public Text textPlayerName;
	
	public GameObject iconPlaceHolder;
	
	public Image iconWeapon;

	public Color colorCT;
	public Color colorTR;

	public Color colorWeapon;
	public Color colorText;

	public Image imgSkin1;
	public Image imgSkin11;
	public Image imgSkin12;
	public Image imgSkin2;

	public Image imgBorder;


	Color colorSkin1;
	Color colorSkin2;

	public Text textWeaponName;
	public Text textSkinName;


	GameObject iconGO;
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
	}

	public void Show(PlayerInfo pInfo, int weaponNo, int skinNO)
	{
		textPlayerName.text = pInfo.name;
		textPlayerName.color = (pInfo.side == PlayerSide.CT) ? colorCT : colorTR;
		
		// Each Show attaches a new icon. Only the latest one is kept in iconGO for Hide to
		// destroy.
		iconGO = Rank.GetRankIconAttached(iconPlaceHolder, ManagerProfile.instance.GetRankByNo(pInfo.rank));

		// compute weapon name
		if (skinNO != -1) {
			// A skinNO of -1 means no skin. Any other value is looked up as inventory data, and
			// its colours tint the skin images and the border.
			InventoryStoreData invData = PrefabContainer.instance.GetInventoryData(skinNO);


			iconWeapon.sprite = invData.image;

			colorSkin1 = invData.colorMain;
			colorSkin2 = invData.color1;

			textSkinName.text = invData.nameSeries;

			// The trailing bar separates the weapon name from the skin series name.
			textWeaponName.text = PrefabContainer.instance.GetWeaponItem (weaponNo).name + "  |";

			textWeaponName.color = textSkinName.color = invData.colorText;


		} else {

			iconWeapon.sprite = PrefabContainer.instance.GetWeaponItem(weaponNo).imageIconColored;

			colorSkin1 = colorSkin2 = colorWeapon;

			textWeaponName.text = PrefabContainer.instance.GetWeaponItem (weaponNo).name;
			textWeaponName.color = textSkinName.color = colorText;

			textSkinName.text = "Default";
		}

		// Both branches set colorSkin1 and colorSkin2 first, so these lines always use values from
		// this call.
		imgSkin1.color = imgSkin12.color = imgSkin11.color = colorSkin1;
		imgSkin2.color = colorSkin2;

		imgBorder.color = colorSkin1;

		base.Show();
	}

	/// <summary>
	/// Overrides UI_Window's Hide, so the icon goes however the window is hidden.
	/// </summary>
	public override void Hide()
	{
		base.Hide();
		
		Destroy(iconGO);
	}
	
	public override void Update()
	{
		base.Update();
	}
}
