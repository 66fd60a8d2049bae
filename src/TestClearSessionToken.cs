/*
 * Connects to game services, then clears the stored session token and passes null to
 * TrySaveSessionToken, ignoring both results.
 */
using UnityEngine;

public class TestClearSessionToken : MonoBehaviour
{
    public void Test()
    {
        GameServicesHelper.ConnectAndLoad((bool result, string sessionToken) =>
        {
            SessionToken.Set(null);
            GameServicesHelper.TrySaveSessionToken(null, (bool success) => { });
        });
    }
}
