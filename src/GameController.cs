using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match: its players and their state.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController instance;

    public List<PlayerInfo> playerInfo = new List<PlayerInfo>();

    void Awake()
    {
        instance = this;
    }
}
