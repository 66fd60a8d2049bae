/*
 * Shows one weapon in the control panel: its icon, highlight colours and ammo text. Activating it
 * also makes its weapon the player's selected gun or grenade. While the item is active, Update
 * refreshes the ammo counts each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ControlPanelItem : MonoBehaviour {

    public Color colorBack_active;
    public Color colorBack_inactive;
    public Color colorWeapon_active;
    public Color colorWeapon_inactive;
    [HideInInspector]
    public bool isActive;
    public Image imgWeapon;
    public Image background;
    public Text textCartrige;
    public Text textDiv;
    public Text textOverallLeft;

    [HideInInspector]
    public Weapon weapon;
    public void SetWeapon(Weapon weapon) {
        this.weapon = weapon;
        imgWeapon.sprite = PrefabContainer.instance.GetWeaponIcon(weapon.weaponNO);
    }
    public void SetActive(bool isEnabled) {
        // Enabling is refused outright when no weapon has been set.
        if(isEnabled && weapon == null) {
            return;
        }
        isActive = isEnabled;
        textCartrige.enabled = textDiv.enabled = textOverallLeft.enabled = isEnabled;
        if (isEnabled) {
            if (weapon.type == Weapon.Type.Gun) {
                GameController.instance.pController.inputs.selectedGun = weapon;
            } else {
                // An empty grenade is not selected and keeps its inactive colours. isActive and
                // the text visibility have already been switched on by this point.
                if(weapon.quant < 1) {
                    return;
                }
                GameController.instance.pController.inputs.selectedGrenade = weapon;
            }
            background.color = colorBack_active;
            imgWeapon.color = colorWeapon_active;
        } else {
            // Deactivating a grenade item also tells the player inputs to cancel the grenade.
            if(weapon.type == Weapon.Type.Grenade) {
                GameController.instance.pController.inputs.isGrenadeCancel = true;
            }
            background.color = colorBack_inactive;
            imgWeapon.color = colorWeapon_inactive;
        }

    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive) {
            if(weapon.type == Weapon.Type.Gun) {
                if (weapon.gunController != null) {
                    textCartrige.text = "" + weapon.gunController.curCartrigeCount;
                    textOverallLeft.text = "" + weapon.gunController.restCartrigeCount;
                }
            } else {
                if (weapon.grenadeController != null) {
                    // Grenades show only their remaining count. textOverallLeft is left as it was.
                    textCartrige.text = "" + weapon.quant;
                    
                }
            }
        }
	}
}
