/*
 * Test bootstrap for Photon. It connects at Start, and then each callback takes one step: master
 * server, then the default lobby, then a shared open room of up to 12 players. On joining, it
 * spawns the character prefab over the network and marks that copy as the local player.
 */
using UnityEngine;
using UnityEngine.Networking;
using PlayerControl;

public class NetworkControl_test : MonoBehaviour
{
    public GameObject characterGO;

    // Use this for initialization
    void Start()
    {
        PhotonNetwork.ConnectUsingSettings("0.0.1");
        // With no target list, PUN delivers callbacks such as OnJoinedRoom to every MonoBehaviour,
        // which is how this component receives them.
        PhotonNetwork.SendMonoMessageTargets = null;
    }

    public void OnConnectedToMaster()
    {
        print("connected to masetr");
        PhotonNetwork.JoinLobby(TypedLobby.Default);
    }

    public void OnJoinedLobby()
    {
        print("joined lobbyr");
        var roomName = "testRoom";

        var roomOption = new RoomOptions
        {
            maxPlayers = 12,
            isOpen = true
        };

        PhotonNetwork.JoinOrCreateRoom(roomName, roomOption, TypedLobby.Default);
    }

    public void OnJoinedRoom()
    {
        print("joined roomr");

        // PhotonNetwork.Instantiate loads the prefab by name, so characterGO's name must match a
        // prefab PUN can load.
        var player = PhotonNetwork.Instantiate(characterGO.name, characterGO.transform.position, Quaternion.identity, 0);
        player.GetComponent<ControlModule>().isLocal = true;
    }

    void Init()
    {
        if (!PhotonNetwork.offlineMode)
        {
            EstablishConnection();
            return;
        }
    }

    public void EstablishConnection()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (Time.time > 1)
        {
            Init();
        }
    }
}
