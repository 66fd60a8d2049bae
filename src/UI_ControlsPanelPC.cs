/*
 * Tracks which weapon slot panel is highlighted on PC: primary, secondary and three grenade slots.
 * SetWeapon stores a gun in slot 1 or 2 and highlights it after clearing every panel. Grenades are
 * only stored in the slot for their type, with no change to the highlight. Update maps keys 1 and
 * 2 to the gun slots and 4, 5 and 6 to the grenade slots, and selects a slot only if it holds a
 * weapon or some grenades. The single instance is published through a static field in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ControlsPanelPC : MonoBehaviour {

    public static UI_ControlsPanelPC instance;

    public UI_ControlPanelItem panelWeapon1;
    public UI_ControlPanelItem panelWeapon2;

    public UI_ControlPanelItem panelWeaponGrenade1;
    public UI_ControlPanelItem panelWeaponGrenade2;
    public UI_ControlPanelItem panelWeaponGrenade3;

    void Awake () {
        instance = this;
	}

    void Start()
    {
        DisableAll();
    }

    void DisableAll()
    {
        // Clearing every panel while a grenade is highlighted raises the player's grenade-cancel
        // input; DisableGrenades alone does not, so moving from one grenade slot to another raises
        // no cancel.
        if (panelWeaponGrenade1.isActive || panelWeaponGrenade2.isActive || panelWeaponGrenade3.isActive)
        {
            GameController.instance.pController.inputs.isGrenadeCancel = true;
        }

        panelWeapon1.SetActive(false);
        panelWeapon2.SetActive(false);

        DisableGrenades();
    }

    public void DisableGrenades()
    {
        panelWeaponGrenade1.SetActive(false);
        panelWeaponGrenade2.SetActive(false);
        panelWeaponGrenade3.SetActive(false);
    }

    public void SetWeapon(Weapon weapon)
    {
        if (weapon.type == Weapon.Type.Gun)
        {
            // Every gun type other than Secondary goes to slot 1.
            if (weapon.weaponType != Gun.WeaponType.Secondary)
            {
                panelWeapon1.SetWeapon(weapon);
                DisableAll();
                panelWeapon1.SetActive(true);
            }
            else
            {
                panelWeapon2.SetWeapon(weapon);
                DisableAll();
                panelWeapon2.SetActive(true);
            }
        }
        else
        {
            AppLogger.Log("grande NO " + weapon.grenadeType);
            // Grenade types other than HE, Flash and Smoke are ignored.
            switch (weapon.grenadeType)
            {
                case Grenade.GrenadeType.HE:
                    panelWeaponGrenade1.SetWeapon(weapon);
                    break;
                case Grenade.GrenadeType.Flash:
                    panelWeaponGrenade2.SetWeapon(weapon);
                    break;

                case Grenade.GrenadeType.Smoke:
                    panelWeaponGrenade3.SetWeapon(weapon);
                    break;
            }
        }
    }

    void Update()
    {
        if (GameController.instance.pController != null)
        {
            // Gun keys reselect their slot even when it is already highlighted, which clears any
            // grenade highlight. They require a weaponNO above 0.
            if (Input.GetKeyDown("1") && panelWeapon1.weapon.weaponNO > 0)
            {
                DisableAll();
                panelWeapon1.SetActive(true);
            }
            if (Input.GetKeyDown("2") && panelWeapon2.weapon.weaponNO > 0)
            {
                DisableAll();
                panelWeapon2.SetActive(true);
            }

            // Grenade keys skip a slot that is already highlighted or empty (quant 0);
            // DisableGrenades leaves the gun highlight as it is.
            if (Input.GetKeyDown("4") && panelWeaponGrenade1.isActive == false && panelWeaponGrenade1.weapon.quant > 0)
            {
                DisableGrenades();
                panelWeaponGrenade1.SetActive(true);
            }

            if (Input.GetKeyDown("5") && panelWeaponGrenade2.isActive == false && panelWeaponGrenade2.weapon.quant > 0)
            {
                DisableGrenades();
                panelWeaponGrenade2.SetActive(true);
            }

            if (Input.GetKeyDown("6") && panelWeaponGrenade3.isActive == false && panelWeaponGrenade3.weapon.quant > 0)
            {
                DisableGrenades();
                panelWeaponGrenade3.SetActive(true);
            }
        }
    }

}
