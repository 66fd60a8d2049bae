/*
 * Gathers play statistics. Awake publishes the instance with a fresh Statistics record, and Start
 * fills it with device details and with counters saved in PlayerPrefs. Update then samples the
 * current map's average FPS on a timer. When the app pauses, the counters are written back and the
 * FPS table is logged as timings through StatisticsManager.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Obsolete("This is old manager")]
public class ManagerStatistics : MonoBehaviour {

	public static ManagerStatistics instance;
	public Statistics statistics; 
	public float intervalUpdateStatistics;
	public float intervalSendStatistics;

	private float timeFixedUpdate;
	private float timeFixedSend;

	void Awake () {
		instance = this;
		statistics = new Statistics ();
	}
	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first launch reads 0 and stores
		// 1.
		int launchCount = PlayerPrefs.GetInt ("launchCount");
		statistics.nameModel = SystemInfo.deviceModel;
		statistics.typeCPU = SystemInfo.processorType;
		statistics.typeGPU = SystemInfo.graphicsDeviceName;
		statistics.sizeRAM = SystemInfo.systemMemorySize;

		statistics.countShotLeft = PlayerPrefs.GetInt ("countShotLeft");
		statistics.countShotRight = PlayerPrefs.GetInt ("countShotRight");
		statistics.countShotDoubleClick = PlayerPrefs.GetInt ("countShotDoubleClick");
		statistics.countGrenadeThrow = PlayerPrefs.GetInt ("countGrenadeThrow");

		statistics.timePlayed = PlayerPrefs.GetFloat ("timePlayed");

		PlayerPrefs.SetInt ("launchCount", launchCount + 1);
	}

	/// <summary>
	/// Needs AverFPS and GameController instances and a map name; without them the call does
	/// nothing.
	/// </summary>
	public void UpdateStatistics(){
		if (AverFPS.instance != null && GameController.instance != null && AverFPS.instance.mapName != null) {
			float[] FPSAverageValue = null;
			// TryGetValue leaves the array null for a map not seen yet, which makes the table
			// below get created.
			statistics.FPSAverage.TryGetValue (AverFPS.instance.mapName, out FPSAverageValue);

			if (FPSAverageValue == null) {
				// Sixteen slots, one per player count from 0 to 15. A slot left at 0 is never
				// sent, since SendStatistics sends only values above 1.
				FPSAverageValue = new float[16];
				for (int i = 0; i < FPSAverageValue.Length; i++) {
					FPSAverageValue [i] = 0;
				}
				statistics.FPSAverage.Add (AverFPS.instance.mapName, FPSAverageValue);

			}

			// The reading replaces whatever the slot held, so each map and player count keeps only
			// the latest AFPS. The player count must be below 16 to fit.
			FPSAverageValue [GameController.instance.playerInfo.Count] = AverFPS.instance.AFPS;

		}
	}
	void Update () {

		// Both timers start at 0. With an interval of 5, the first sample comes on the first frame
		// after 5 seconds, then on each frame more than 5 seconds after the last.
		if (Time.time - timeFixedUpdate > intervalUpdateStatistics) {
			timeFixedUpdate = Time.time;
			UpdateStatistics ();
		}

		if (Time.time - timeFixedSend > intervalSendStatistics) {
			timeFixedSend = Time.time;
		}

	}

	public void NewRankOpened(int leftTime, int pointsInterval, int newRankNum, int oldRankNum){
		float pointsForSec = (float)pointsInterval / leftTime;

	}

	public void SendStatistics(){
        AppLogger.Log("Google START Analytics");
        {
            foreach (KeyValuePair<string, float[]> pair in statistics.FPSAverage)
            {
                for (int i = 0; i < pair.Value.Length; i++)
                {
                    // Only values above 1 are sent, in thousandths, e.g. 29.7 sends 29700.
                    if (pair.Value[i] > 1)
                    {
                        // The map name and the player count, as text, go with each timing.
                        Singleton<StatisticsManager>.Instance.LogTiming("AFPS", (long)(pair.Value[i] * 1000), pair.Key, i.ToString());
                        AppLogger.Log("AFPS, playerCount:=" + i + " value:=" + pair.Value[i]);
                    }
                }
            }
        }
        AppLogger.Log("Google END Analytics");


	}

    public void SaveStatistics() {
        AppLogger.Log("--------------SaveStatistics-----------");
     
        PlayerPrefs.SetInt("countShotLeft", statistics.countShotLeft);
        PlayerPrefs.SetInt("countShotRight", statistics.countShotRight);
        PlayerPrefs.SetInt("countShotDoubleClick", statistics.countShotDoubleClick);
        PlayerPrefs.SetInt("countGrenadeThrow", statistics.countGrenadeThrow);

        PlayerPrefs.SetFloat("timePlayed", statistics.timePlayed);
        PlayerPrefs.Save();
    }

	/// <summary>
	/// Runs only when the app goes into pause; saving comes before sending.
	/// </summary>
	public void OnApplicationPause(bool status){
		if (status) {
			SaveStatistics ();
			SendStatistics ();
		}
	}
}

public class Statistics{
	public string nameModel;
	public string typeGPU;
	public string typeCPU;
	public int sizeRAM;
	public int countPrecessors;

	public int countShotLeft;
	public int countShotRight;
	public int countShotDoubleClick;
	public int countGrenadeThrow;
	public float timePlayed;

	/// <summary>
	/// Maps a map name to its 16-slot table of average FPS by player count.
	/// </summary>
	public Dictionary<string, float[] > FPSAverage = new Dictionary<string, float[] >();
}
