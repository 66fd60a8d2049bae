using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coins and cartridges of the player, with the "video ads available" label, which hides while
/// the video cooldown runs.
/// </summary>
public class InfoPanel : MonoBehaviour
{
    public Text textCoins;
    public Text textCartriges;
    public GameObject labelAdsAvailable;

    public void SetCoins(int coins)
    {
        textCoins.text = coins.ToString();
    }

    public void SetCartriges(int cartriges)
    {
        textCartriges.text = cartriges.ToString();
    }

    public void UpdateCartriges(int cartriges)
    {
        SetCartriges(cartriges);
    }

    public void OnTimerStarted()
    {
        labelAdsAvailable.SetActive(false);
    }

    public void OnTimerTimeOut()
    {
        labelAdsAvailable.SetActive(true);
    }
}
