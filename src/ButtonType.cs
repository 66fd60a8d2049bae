/// <summary>
/// One button of a Dialog, with its label. Compared by reference: the dialog answers with the
/// exact instance that was passed in.
/// </summary>
public class ButtonType
{
    private readonly string text;

    public ButtonType(string text)
    {
        this.text = text;
    }

    public string Text
    {
        get { return text; }
    }
}
