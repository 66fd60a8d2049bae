/// <summary>
/// Receives the answer of a play-menu dialog.
/// </summary>
public interface IUI_Dialog
{
    void OnSelected(UI_DialogEventtype type, int dialogTag);
}
