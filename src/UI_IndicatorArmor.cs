using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Armor reads from ApplicationController.GC; health reads through UI_indicators.
/// </summary>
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
            int curHp = ApplicationController.GC.pController.armor;
            textArmor.text = "" + curHp;
            // The bar assumes a maximum of 100: 40 armor fills 0.4.
            barArmor.fillAmount = curHp / 100f;

            // Exactly 25 and 50 fall outside every range, so the colour stays as it was.
            if (curHp < 50 && curHp > 25)
            {
                barArmor.color = damagedColor_50;
            }

            if (curHp < 25)
            {
                barArmor.color = damagedColor_25;
            }

            if (curHp > 50)
            {
                barArmor.color = defaultColor;
            }
        }
    }
}
