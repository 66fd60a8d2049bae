/// <summary>
/// How long a short notification stays: for its lifetime, or until it is hidden.
/// </summary>
public enum NotificationLifeTime
{
    LifeTime,
    Permanent
}
