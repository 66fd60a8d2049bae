/*
 * Holds the shared button colours, weapon tints and button sprites for the weapon menu. Awake
 * publishes the most recently awakened component as the static instance that the item scripts
 * read.
 */
using UnityEngine;

public class UI_WeaponSelectColor : MonoBehaviour
{
    public Color selectedButtonColor;
    public Color unselectedButtonColor;
    public Color selectedButtonImageColor;
    public Color unselectedButtonImageColor;
    public Color lockedWeaponColor;
    public Color normalWeaponColor;

    public Sprite selectedButtonSprite;
    public Sprite unselectedButtonSprite;

    public static UI_WeaponSelectColor instance;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
