using UnityEngine;

/// <summary>
/// Running average of the frames per second on the current map.
/// </summary>
public class AverFPS : MonoBehaviour
{
    public static AverFPS instance;

    public string mapName;
    public float AFPS;

    private int frames;
    private float seconds;

    void Awake()
    {
        instance = this;
        mapName = Application.loadedLevelName;
    }

    void Update()
    {
        frames++;
        seconds += Time.unscaledDeltaTime;
        AFPS = frames / seconds;
    }
}
