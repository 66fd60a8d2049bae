/*
 * Flashes every image in listIcon. OnClick records the time, and Update lerps their colour from
 * colorOnSet back to colorDefault over durationFade seconds. A new click restarts the fade from
 * the beginning.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIclickFader : MonoBehaviour
{
    public Image[] listIcon;
    public Color colorOnSet;
    public Color colorDefault;
    public float durationFade;

    float timeFixed;
    bool isJustSetWeapon;

    public void OnClick()
    {
        isJustSetWeapon = true;
        timeFixed = Time.time;
    }

    void SetColor(Color color)
    {
        foreach (Image icon in listIcon)
            icon.color = color;
    }

    // Update is called once per frame
    void Update()
    {
        if (isJustSetWeapon)
        {
            // When the fade ends the icons take colorDefault itself.
            if (Time.time - timeFixed < durationFade)
            {
                // For example, with durationFade 0.5 and 0.2 seconds elapsed, t is 0.4.
                float t = (Time.time - timeFixed) / durationFade;
                SetColor(Color.Lerp(colorOnSet, colorDefault, t));
            }
            else
            {
                SetColor(colorDefault);
                isJustSetWeapon = false;
            }
        }
    }
}
