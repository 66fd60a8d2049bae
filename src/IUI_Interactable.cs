/// <summary>
/// Receives the actions of the play menu's sliders and lists.
/// </summary>
public interface IUI_Interactable
{
    void OnClick(UI_PMButtonType type);
    void OnWeaponSelected(Weapon weapon);
}
