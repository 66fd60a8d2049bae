/*
 * Logs the local Photon player ID on wake and each player connection, and sets startTime to five
 * seconds after the room first holds at least GameController.playerCount players.
 */
using UnityEngine;

public class GeneratorController : Photon.MonoBehaviour {
    public Transform prefab;
    public InsPointController[] insPoints;

    private bool isCreated;
    private bool started = false;
    /// <summary>
    /// Until Update latches the start, startTime keeps this large initial value.
    /// </summary>
    float startTime = 100000;

    void Awake()
    {
        AppLogger.Log("HOST PLAYER ID : " + PhotonNetwork.player.ID);
    }


    public void OnPhotonSerializeView(PhotonStream strem, PhotonMessageInfo info)
    {
        
    }
   void Update()
    {

        // started latches, so startTime is set only once even if players later leave.
        if (!started && PhotonNetwork.playerList.Length >= GameController.playerCount) {
            started = true;
            startTime = Time.time + 5;
        }
    }




    public void OnPhotonPlayerConnected(PhotonPlayer player) {
        AppLogger.Log("OnPhotonPlayerConnected(Generator): " + player);
    }


}
