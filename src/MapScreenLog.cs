/*
 * Reports mapName as a screen view to StatisticsManager when the object starts.
 */
using UnityEngine;

public class MapScreenLog : MonoBehaviour
{

    public string mapName;

    private void Start()
    {
        Singleton<StatisticsManager>.Instance.LogScreen(mapName);
    }

}
