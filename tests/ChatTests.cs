/*
 * Tests the in-match chat on the Harbor map with the backend running: a line the local player
 * sends, and the history a late joiner receives by RPC. Spawn waits for the profile, the room and
 * the active team menu before clicking CT. As a result, the local player's rows carry the CT
 * colour and player 2's rows carry TR. ChatLayer finds the chat log's canvas group, whose alpha
 * and active flag the fading check reads.
 */
using System;
using UnityEngine;
using Xunit;

public class ChatTests : BackendTest
{
    private static UI_CanvasGroup ChatLayer()
    {
        // List.Find gives null if no group has the ChatLog type.
        return UI_PlayMenuController.instance.GetComponent<UI_CanvasGroupController>().listCanvasGroup.Find(l => l.canvasType == CanvasGroupType.ChatLog);
    }

    /// <summary>The match map with the profile loaded, and a click on CT.</summary>
    private void Spawn()
    {
        Load("Harbor");
        // All three conditions are awaited because clicking CT needs the team menu shown and a
        // joined room.
        RunUntil(() => ProfileManager.Instance.PlayerData != null && PhotonNetwork.inRoom && UI_PlayMenuController.instance.GetComponent<UI_CanvasGroupController>()
            .listCanvasGroup.Find(l => l.canvasType == CanvasGroupType.TeamSelectMenu).isActive);
        Run("click CT");
    }

    [Fact]
    public void ALineTypedInTheChatComesBackThroughTheChannelWithThePlayersNameAndTeamColour()
    {
        Spawn();
        Run("click buttonChat");
        Assert.Contains("buttonSend", Run("show ChatLog"));

        Run("type inputField hello all");
        Run("click buttonSend");

        string chat = Run("show ChatLog");
        Assert.Contains("textNamePlayer \"Player Name : \"", chat);
        Assert.Contains("textMessage \"hello all\"", chat);
        Assert.DoesNotContain("buttonSend", chat);
        UI_ChatMessageItem row = ChatLayer().GetComponentInChildren<UI_ChatMessageItem>();
        Assert.Equal(row.colorCT, row.textNamePlayer.color);
        // log is a list of lines; any line mentioning an exception fails the test.
        Assert.DoesNotContain(log, l => l.Contains("Exception"));
    }

    [Fact]
    public void TheMastersHistoryForALateJoinerShowsNewestFirstThenTheLogFadesAndHides()
    {
        Spawn();
        // Bob is registered as player 2 on TR so that messages with playerID 2 get a name and
        // side.
        GameController.instance.playerInfo.Add(new PlayerInfo { playerID = 2, name = "Bob", side = PlayerSide.TR });
        PhotonView channel = GameController.instance.gChannel.photonView;
        // The master's answer to this player's request at its join, as the channel receives it.
        channel.RPC("RecieveChatMessage", PhotonNetwork.player, new ChatMessage { sendTime = 0.2, playerID = 2, message = "first" }.GetInfoHashed());
        channel.RPC("RecieveChatMessage", PhotonNetwork.player, new ChatMessage { sendTime = 0.5, playerID = 2, message = "second" }.GetInfoHashed());
        // Sent in the order 0.2, 0.5, 0.3 by sendTime. The expected list is second (0.5), mine
        // (0.3), first (0.2), so the list is sorted by send time, not arrival.
        channel.RPC("RecieveChatMessage", PhotonNetwork.player, new ChatMessage { sendTime = 0.3, playerID = 1, message = "mine" }.GetInfoHashed());
        channel.RPC("ChatInfoFinished", PhotonNetwork.player);

        string chat = Run("show ChatLog");
        Assert.Matches("message1\n.*\n.*\n *textMessage \"second\"\n *message2\n.*\n.*\n *textMessage \"mine\"\n *message3\n.*\n.*\n *textMessage \"first\"", chat);
        UI_ChatMessageItem row = ChatLayer().GetComponentInChildren<UI_ChatMessageItem>();
        // Only Bob's messages come from TR, so the row found is expected in the TR colour.
        Assert.Equal(row.colorTR, row.textNamePlayer.color);

        // Shown for six seconds, fading over the last two.
        Frames(5f);
        // At 5 s the fade covering seconds 4 to 6 is halfway, so alpha reads 0.5; by 6.1 s it is 0
        // and the layer is inactive.
        Assert.Contains("ChatLog [alpha 0.5", Run("show ChatLog"));
        Frames(1.1f);
        Assert.Contains("ChatLog [alpha 0]", Run("show ChatLog"));
        Assert.False(ChatLayer().isActive);
    }
}
