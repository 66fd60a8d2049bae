// Stand-in for the FPS Graph plugin's FPSGraphC (a performance graph drawn over the game): shows nothing; showing the performance breakdown is logged as `[FPSGraph] ...`.
using UnityEngine;

public class FPSGraphC : MonoBehaviour
{
    public void showPerformance()
    {
        Debug.Log("[FPSGraph] performance breakdown after " + Time.time.ToString("0.##") + " s");
    }
}
