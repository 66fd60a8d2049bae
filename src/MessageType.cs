/// <summary>
/// How a centre message of the play menu is shown: not at all, for a frame, for a time, or until hidden.
/// </summary>
public enum MessageType
{
    NONE,
    FRAME,
    TIME,
    STATIC
}
