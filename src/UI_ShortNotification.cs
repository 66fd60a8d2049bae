/*
 * A short notification that a SetText overload turns on and Hide turns off, outside the window
 * manager. Only the overload taking a lifetime starts a timer. Update hides the notification when
 * that time passes while the type is NotificationLifeTime.LifeTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ShortNotification : MonoBehaviour
{
    private NotificationType type;

    private NotificationLifeTime lifeTiemType;
    private float lifeTime;
    private float timeFixed;
    public Text text1;
    public Text text2;
    public Text text3;
    public GameObject image;

    private bool isActive;

    private void SetActive(bool isEnabled)
    {
        gameObject.SetActive(isEnabled);
    }

    /// <summary>
    /// With a lifetime of 2 set at time 10, the first Update after time 12 hides it.
    /// </summary>
    public void SetText(string text, NotificationLifeTime lifeTimeType, float lifeTime)
    {
        SetText(text, lifeTimeType);
        timeFixed = Time.time;
        this.lifeTime = lifeTime;
    }

    public void SetText(string text, NotificationLifeTime lifeTimeType)
    {
        SetActive(true);
        isActive = true;
        CleanText();
        lifeTiemType = lifeTimeType;
        text1.text = text;
    }

    /// <summary>
    /// Leaves isActive, the lifetime type and the timer as an earlier call set them, so any
    /// auto-hide follows that call.
    /// </summary>
    public void SetText(string text1, string text2, string text3)
    {
        SetActive(true);
        CleanText();
        this.text1.text = text1;
        this.text2.text = text2;
        this.text3.text = text3;
    }

    /// <summary>
    /// The icon stays until Hide, because the text setters clear only the labels.
    /// </summary>
    public void SetIcon(Sprite icon)
    {
        image.gameObject.SetActive(true);
        image.GetComponent<Image>().sprite = icon;
    }

    private void CleanText()
    {
        text3.text = text2.text = text1.text = string.Empty;
    }

    public void Hide()
    {
        isActive = false;
        CleanText();
        image.SetActive(false);
        SetActive(false);
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        if(isActive && lifeTiemType == NotificationLifeTime.LifeTime && Time.time - timeFixed > lifeTime )
        {
            Hide();
        }
    }
}
