/*
 * Each frame, shows the player's hp as a number and as a bar filled to hp / 100, tinted by damage
 * thresholds; UI_indicators is hidden in the inspector, so it must be set from code.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_IndicatorHp : MonoBehaviour
{
    [HideInInspector]
    public UI_IndicatorsController UI_indicators;

    public Text textHP;
    public Image barHP;
    public Color damagedColor_25;
    public Color damagedColor_50;
    public Color defaultColor;

    void Start() {
    }

    void Update()
    {
        if (UI_indicators.pController != null)
        {
            int curHp = UI_indicators.pController.playerInfo.hp;
            textHP.text = "" + curHp;
            barHP.fillAmount = curHp / 100f;

            // An hp of 25 or 50 matches none of these branches and keeps the colour from the frame
            // before.
            if (curHp < 50 && curHp > 25)
            {
                barHP.color = damagedColor_50;
            }
            if (curHp < 25)
            {
                barHP.color = damagedColor_25;
            }
            if (curHp > 50)
            {
                barHP.color = defaultColor;
            }
        }
    }
}
