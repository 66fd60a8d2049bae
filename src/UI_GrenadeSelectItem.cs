using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the grenade list: the grenade, its icon and count, and a highlight when selected.
/// The cancel row carries no grenade.
/// </summary>
public class UI_GrenadeSelectItem : MonoBehaviour
{
    public Weapon weapon = new Weapon();
    public Image iconImage;
    public Text text;
    public bool isCancelItem;
    public GameObject selection;

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void Select()
    {
        selection.SetActive(true);
    }

    public void Unselect()
    {
        selection.SetActive(false);
    }
}
