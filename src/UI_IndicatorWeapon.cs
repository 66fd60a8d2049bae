/*
 * Shows the current gun's magazine count and reserve ammo, caching the player controller once
 * ApplicationController provides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_IndicatorWeapon : MonoBehaviour
{
    public Text textMagazine;
    public Text textRest;
    PlayerController pC;
    
    void Start() {
    }

    void Update()
    {
        if (pC == null && ApplicationController.playerController != null)
        {
            pC = ApplicationController.playerController;
            AppLogger.Log("pc not nulla");
        }

        if (pC != null && pC.gun != null)
        {
            textMagazine.text = "" + pC.gun.curCartrigeCount;

            // Torch guns show "--" instead of a reserve count.
            if (pC.gun.weaponType == Gun.WeaponType.Torch)
            {
                textRest.text = "--";
            }
            else
            {
                textRest.text = "" + pC.gun.restCartrigeCount;
            }
        }
    }
}
