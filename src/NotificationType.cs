/// <summary>
/// The kind of a short notification.
/// </summary>
public enum NotificationType
{
    Info,
    Warning
}
