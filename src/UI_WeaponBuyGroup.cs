/*
 * Groups weapon buy items with their info panel. Initialize refreshes every item, and SetSctive
 * shows or hides the group and weaponInfoGroup together.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_WeaponBuyGroup : MonoBehaviour
{
    public List<UI_WeaponBuyItem> weaponItems;
    public GameObject weaponInfoGroup;

    // Use this for initialization
    void Start()
    {

    }

    public void Initialize()
    {
        foreach (UI_WeaponBuyItem item in weaponItems)
            item.Initialize();
    }

    public void SetSctive(bool isEnabled)
    {
        gameObject.SetActive(isEnabled);
        weaponInfoGroup.SetActive(isEnabled);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
