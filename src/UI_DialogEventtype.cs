/// <summary>
/// The answer of a play-menu dialog.
/// </summary>
public enum UI_DialogEventtype
{
    OK,
    Cancel,
    Event1,
    Event2
}
