using UnityEngine;

/// <summary>
/// The scoreboard, shown while the player holds it open.
/// </summary>
public class UI_PlayerStatsController : MonoBehaviour
{
    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
