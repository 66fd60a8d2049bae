using UnityEngine;

/// <summary>
/// The start menu's screens: opening one hides the others.
/// </summary>
public class StartMenuNavigation : MonoBehaviour
{
    public static StartMenuNavigation instance;

    public GameObject startMenu;
    public GameObject inventory;

    void Awake()
    {
        instance = this;
    }

    public void OpenMenu(GameObject menu)
    {
        startMenu.SetActive(menu == startMenu);
        inventory.SetActive(menu == inventory);
    }
}
