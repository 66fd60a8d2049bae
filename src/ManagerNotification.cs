using UnityEngine;

/// <summary>
/// Where match notices go: the play menu's short notification.
/// </summary>
public class ManagerNotification : MonoBehaviour
{
    public static ManagerNotification instance;

    public UI_PlayMenuController playMenu;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A short notice that hides after lifeTime seconds.
    /// </summary>
    public void ShowShortNotification(string text, float lifeTime)
    {
        playMenu.UI_shortNotification.SetText(text, NotificationLifeTime.LifeTime, lifeTime);
    }
}
