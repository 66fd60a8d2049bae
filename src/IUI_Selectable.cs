/// <summary>
/// Told when its UI_Selectable is selected or another of its group is.
/// </summary>
public interface IUI_Selectable
{
    void OnSelect();
    void OnUnselect();
}
