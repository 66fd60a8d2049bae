/// <summary>
/// Receives the presses of a UI_ButtonController.
/// </summary>
public interface IUI_Button
{
    void OnClick(UI_ButtonController.ButtonType type);
    void OnButtonUp(UI_ButtonController.ButtonType type);
    void OnButtonHold(UI_ButtonController.ButtonType type);
}
