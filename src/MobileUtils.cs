/*
 * Reports whether Application.platform is the Android or iPhone player.
 */
using UnityEngine;

public class MobileUtils
{
    public static bool IsMobile()
    {
        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }
}
