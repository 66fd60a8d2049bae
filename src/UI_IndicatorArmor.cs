/*
 * Each frame, shows the local player's armor as a number and as a bar filled to armor / 100,
 * tinted by damage thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_IndicatorArmor : MonoBehaviour
{
    [HideInInspector]
    public UI_IndicatorsController UI_indicators;

    public Text textArmor;
    public Image barArmor;
    public Color damagedColor_25;
    public Color damagedColor_50;
    public Color defaultColor;

    void Start()
    {
    }

    void Update()
    {
        if (ApplicationController.GC.pController != null)
        {
            int curArmor = ApplicationController.GC.pController.armor;
            textArmor.text = "" + curArmor;
            barArmor.fillAmount = curArmor / 100f;

            // With 60 armor the bar uses defaultColor, with 40 damagedColor_50 and with 10
            // damagedColor_25; exactly 25 or 50 match no branch, so the previous colour stays.
            if (curArmor < 50 && curArmor > 25)
            {
                barArmor.color = damagedColor_50;
            }

            if (curArmor < 25)
            {
                barArmor.color = damagedColor_25;
            }

            if (curArmor > 50)
            {
                barArmor.color = defaultColor;
            }
        }
    }
}
