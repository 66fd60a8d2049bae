using UnityEngine;

/// <summary>
/// The team menu: one card of the two is selected, and its side is the one the player joins.
/// </summary>
public class UI_MenuTeamSelect : MonoBehaviour
{
    public PlayerSide selectdedSide;

    public void OnSelect(UI_TeamSelectItem item)
    {
        item.SetSelected(true);
        if (item.itemOpps != null) {
            item.itemOpps.SetSelected(false);
        }
        GameController.instance.OnTeamSelected();
    }
}
