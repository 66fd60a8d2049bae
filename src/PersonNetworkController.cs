/*
 * Syncs a player over Photon: on the writing side each serialization takes the controller's
 * network data and writes it, draining its shot queue; on other clients it reads the same values
 * back in the same order, keeps the previous snapshot and passes both to the PlayerController.
 * Remote copies are also marked as network controlled. Start and serialization rely on the
 * PlayerController fetched in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Photon;

public class PersonNetworkController : Photon.MonoBehaviour {
    private float dTime;
    private PlayerController playerController;
    private Vector3 correctPlayerPos = Vector3.zero;
    private Quaternion correctPlayerRot = Quaternion.identity;

    private NetworkData_Player networkData;
    private NetworkData_Player networkDataPrev;
    private float RPCGetTime;

    private void Start()
    {
        if (photonView.isMine)
        {
            playerController.isNetworkControlled = false;
        }
        else
        {
            playerController.isNetworkControlled = true;
            // Remote copies take the player info of the view's owner from GameController.
            playerController.playerInfo = GameController.instance.GetPlayerInfo(photonView.ownerId);
        }
    }

	void Awake () {
        playerController = gameObject.GetComponent<PlayerController>();
        networkData = new NetworkData_Player();
        if (photonView != null)
        {
            // Appends the view ID, e.g. Player with ID 1001 becomes Player1001, so names differ
            // per view.
            gameObject.name += photonView.viewID;
        }
        networkDataPrev = new NetworkData_Player();
	}

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            networkData = playerController.GetNetworkData();
            // Write order is the wire format: each value must be read back at the same position
            // and type below, e.g. sendTime as float and shot time as double.
            stream.SendNext(networkData.hp);
            stream.SendNext(networkData.armor);
            stream.SendNext(networkData.sendTime);
            stream.SendNext(networkData.playerPos);
            stream.SendNext(networkData.playerRot);
            stream.SendNext(networkData.animHorizontal);
            stream.SendNext(networkData.animVertical);
            stream.SendNext(networkData.animHorAimAngle);
            stream.SendNext(networkData.animVerAimAngle);
            stream.SendNext(networkData.animIdleRotateAngle);
            stream.SendNext(networkData.cameraEulerAngles);
            stream.SendNext(networkData.aimAngles);
            stream.SendNext(networkData.speed);
            // The count goes before the shots so the reader knows how many direction, time and
            // weaponNo triples follow.
            stream.SendNext(networkData.shotQueue.Count);
            stream.SendNext(networkData.magnitude);
            stream.SendNext(networkData.selectedWeaponNo);
            
            stream.SendNext(networkData.ping);
            stream.SendNext(networkData.isMaster);
            stream.SendNext(networkData.curUpperBodyAction);
            stream.SendNext(networkData.isCrouching);
            
            // Each shot is dequeued as it is written, so it goes out in one serialization only;
            // shotGroup and isCont are not sent.
            int count = networkData.shotQueue.Count;
            for (int i = 0; i < count; i++)
            {
                NetworkData_Player.ShotInfo shotInfo = networkData.shotQueue.Dequeue();
                stream.SendNext(shotInfo.direction);
                stream.SendNext(shotInfo.time);
                stream.SendNext(shotInfo.weaponNo);
            }
            networkData.shotQueue.Clear();
        }
        else
        {
            // The last snapshot is copied before being overwritten so PlayerController gets
            // previous and current states; the clone shares queues, but shotQueue is replaced
            // below rather than changed.
            networkDataPrev = networkData.Clone();
            networkData.hp = (int)stream.ReceiveNext();
            networkData.armor = (int)stream.ReceiveNext();
            networkData.sendTime = (float)stream.ReceiveNext();
            networkData.playerPos = (Vector3)stream.ReceiveNext();
            networkData.playerRot = (Quaternion)stream.ReceiveNext();
            networkData.animHorizontal = (float)stream.ReceiveNext();
            networkData.animVertical = (float)stream.ReceiveNext();
            networkData.animHorAimAngle = (float)stream.ReceiveNext();
            networkData.animVerAimAngle = (float)stream.ReceiveNext();
            networkData.animIdleRotateAngle = (float)stream.ReceiveNext();
            networkData.cameraEulerAngles = (Vector3)stream.ReceiveNext();
            networkData.aimAngles = (Vector3)stream.ReceiveNext();
            networkData.speed = (float)stream.ReceiveNext();
            networkData.shotCount = (int)stream.ReceiveNext();
            networkData.magnitude = (float)stream.ReceiveNext();
            networkData.selectedWeaponNo = (int)stream.ReceiveNext();
            networkData.ping = (int)stream.ReceiveNext();
            networkData.isMaster = (bool)stream.ReceiveNext();
            networkData.curUpperBodyAction = (int)stream.ReceiveNext();
            networkData.isCrouching = (bool)stream.ReceiveNext();
            networkData.shotQueue = new Queue<NetworkData_Player.ShotInfo>();
            // shotCount sets how many triples are read; e.g. 2 reads six more values.
            for (int i = 0; i < networkData.shotCount; i++)
            {
                NetworkData_Player.ShotInfo shotInfo = new NetworkData_Player.ShotInfo();
                shotInfo.direction = (Vector3)stream.ReceiveNext();
                shotInfo.time = (double)stream.ReceiveNext();
                shotInfo.weaponNo = (int)stream.ReceiveNext();


                networkData.shotQueue.Enqueue(shotInfo);
            }
            networkData.isNewPackage = true;
            // Both are passed as clones, so later reads into these fields leave the controller's
            // copies unchanged.
            playerController.SetNetworkData(networkData.Clone(), networkDataPrev.Clone());

            // Latest received pose and the local time it arrived.
            correctPlayerPos = networkData.playerPos;
            correctPlayerRot = networkData.playerRot;

            dTime = UnityEngine.Time.time;
            
        }
    }
    private void Update()
    {
        // Reapplied every frame for copies owned by other clients.
        if (!photonView.isMine)
        {
            playerController.isNetworkControlled = true;
        }
    }
}
