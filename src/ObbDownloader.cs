/*
 * Checks at startup, on mobile only, for the main expansion (OBB) file and asks
 * GooglePlayDownloader to fetch it when it is missing. Any exception is logged rather than thrown.
 */
using UnityEngine;

public class ObbDownloader : MonoBehaviour
{

    void Start()
    {
        try
        {
            Debug.Log("Check ObbDownloader");
            if (!MobileUtils.IsMobile())
            {
                return;
            }
            var expPath = GooglePlayDownloader.GetExpansionFilePath();
            // Without an expansion path the check ends and nothing is fetched.
            if (expPath == null)
            {
                Debug.Log("expPath == null");
                return;
            }
            var mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            Debug.Log(mainPath);
            // A download starts only when the main file path comes back null.
            if (mainPath == null)
            {
                Debug.Log("mainPath == null");
                GooglePlayDownloader.FetchOBB();
            }

        }
        catch (System.Exception e)
        {
            Log.Error("ObbDownloader", e);
        }
    }
}
