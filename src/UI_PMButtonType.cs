/// <summary>
/// Actions of the play menu's touch buttons and sliders.
/// </summary>
public enum UI_PMButtonType
{
    NoAction,
    Reload,
    GrenadeCancel,
    WeaponSwitch
}
