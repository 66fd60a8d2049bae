/*
 * Turns a hit on a shooting-range target into a ShootingRangeShootEvent carrying the line's
 * difficulty, chosen from lineNo.
 */
using UnityEngine;

public class SHRTrigger : MonoBehaviour {

    const string TAG = "SHRTrigger";
    public int lineNo;

    // Use this for initialization
    void Start () {
    }

    public void OnHit () {
        print ("hit "+lineNo);
        // Easy is the default, so an unknown lineNo still publishes an Easy event after the error
        // log.
        ShootingRangeShootEvent.LineType lineType = ShootingRangeShootEvent.LineType.Easy;
        switch (lineNo) {
            case 1:
                lineType = ShootingRangeShootEvent.LineType.Easy;
                break;
            case 2:
                lineType = ShootingRangeShootEvent.LineType.Middle;
                break;
            case 3:
                lineType = ShootingRangeShootEvent.LineType.Hard;
                break;
            default:
                Log.Error(TAG, "Unexpected lineNO "+ lineNo);
                break;
        }
        // One event is published per OnHit call.
        EventPublisher.Publish (new ShootingRangeShootEvent (lineType, 0));
    }

    // Update is called once per frame
    void Update () {
    }
}
