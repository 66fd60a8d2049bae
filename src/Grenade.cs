using UnityEngine;

/// <summary>
/// A grenade in the player's hand or in flight.
/// </summary>
public class Grenade : MonoBehaviour
{
    public enum GrenadeType
    {
        HE,
        Flash,
        Smoke
    }

    public GrenadeType grenadeType;
}
