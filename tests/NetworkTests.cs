using UnityEngine;
using Xunit;

public class NetworkTests : GameTest
{
    /// <summary>The packet the view sends next.</summary>
    private object[] Packet(PhotonView view)
    {
        object[] last = view.sentData;
        RunUntil(() => view.sentData != last);
        return view.sentData;
    }

    [Fact]
    public void TheMatchSendsThePlayersStateAndAnotherClientsCopyReadsItBackPacketByPacket()
    {
        Load("Harbor");
        RunUntil(() => PhotonNetwork.inRoom && UI_PlayMenuController.instance.GetComponent<UI_CanvasGroupController>()
            .listCanvasGroup.Find(l => l.canvasType == CanvasGroupType.TeamSelectMenu).isActive);
        PhotonPlayer bob = PhotonNetwork.ConnectOther("Bob");
        Run("click CT");
        Assert.Contains("OnPhotonPlayerConnected(Generator): #02 'Bob'", log);
        PlayerController player = GameController.instance.pController;
        PhotonView view = player.GetComponent<PhotonView>();
        // Bob's copy of a player, which only his packets move.
        PlayerController copy = Object.Instantiate(Resources.Load<GameObject>("Player")).GetComponent<PlayerController>();
        copy.GetComponent<PhotonView>().ownerId = bob.ID;

        Frames(3f);
        player.transform.position = new Vector3(3f, 0f, 4f);
        Input.Press("LeftControl", false);
        Run("key mouse0");
        object[] packet = Packet(view);
        Input.Release("LeftControl");
        // Bob's copy stands where the player stood, crouched, holds its gun and fires the shot it was
        // sent from its head: the player, a step ahead now, is hurt.
        player.transform.position = new Vector3(3f, 0f, 6f);
        copy.GetComponent<PhotonView>().ReceiveData(packet, bob);
        Assert.True(copy.isNetworkControlled);
        Assert.Equal(new Vector3(3f, 0f, 4f), copy.transform.position);
        Assert.Equal(player.transform.rotation, copy.transform.rotation);
        Assert.Equal(100, copy.playerInfo.hp);
        Assert.Equal(21, copy.gun.weaponInfo.weaponNO);
        Assert.True(copy.inputs.isCrouching);
        NetworkData_Player first = copy.GetNetworkData();
        NetworkData_Player.ShotInfo shot = first.shotQueue.Peek();
        Assert.Equal(1, first.shotQueue.Count);
        Assert.Equal(21, shot.weaponNo);
        Assert.Equal(CameraController.instance.transform.forward, shot.direction);
        Assert.Equal(70, player.playerInfo.hp);

        // The next packet carries the health and no shot; the last packet keeps its shot.
        copy.GetComponent<PhotonView>().ReceiveData(Packet(view), bob);
        Assert.Equal(70, copy.playerInfo.hp);
        Assert.Equal(70, copy.armor);
        Assert.Empty(copy.GetNetworkData().shotQueue);
        Assert.Single(first.shotQueue);
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }
}
