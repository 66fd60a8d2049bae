/*
 * Checks how the window manager ranks, queues and restores windows, expires timed and per-frame
 * windows, stacks canvas layers and reports dialog answers. Each test works on the windows of
 * UI_WindwosManager.instance after the "Armory" scene loads. Time moves through Host.Program.Wait
 * and EngineLoop.Frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WindowTests : GameTest
{
    /// <summary>
    /// Records each callback as "type tag", so a test can compare exact strings such as "OK 7".
    /// </summary>
    private class Answer : IUI_Dialog
    {
        public List<string> got = new List<string>();
        public void OnSelected(UI_DialogEventtype type, int dialogTag) { got.Add(type + " " + dialogTag); }
    }

    private UI_WindwosManager windows;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded scene.
    /// </summary>
    public WindowTests()
    {
        Load("Armory");
        windows = UI_WindwosManager.instance;
    }

    [Fact]
    public void AHigherRankQueuesTheShownWindowWhichComesBackWhenTheLifetimeEnds()
    {
        windows.panelTeamWinner.Show();
        // A lifetime of 1 s lets the 1.1 s wait below outlast panelUntouch, which is when the
        // queued panelTeamWinner should return.
        windows.panelUntouch.Show(1f);

        Assert.True(windows.panelUntouch.isActive);
        Assert.True(windows.panelTeamWinner.isQueued);
        Assert.DoesNotContain("panelTeamWinner", Host.Program.Run("show UI_WindwosManager"));

        Host.Program.Wait(1.1f);

        Assert.False(windows.panelUntouch.isActive);
        Assert.True(windows.panelTeamWinner.isActive);
        Assert.Contains("panelTeamWinner", Host.Program.Run("show UI_WindwosManager"));
        Assert.True(LayerShown(CanvasGroupType.Window));
    }

    [Fact]
    public void ALowerRankWaitsBehindTheShownWindowAndEqualRanksShowTogether()
    {
        // The 5 s lifetime outlasts the test, so only the Hide call can end panelUntouch.
        windows.panelUntouch.Show(5f);
        windows.panelTeamWinner.Show();
        Assert.True(windows.panelTeamWinner.isQueued);
        Assert.False(windows.panelTeamWinner.isActive);

        windows.dialogDefault1.Show();
        windows.dialogDefault2.Show();
        Assert.True(windows.dialogDefault1.isActive && windows.dialogDefault2.isActive);

        windows.dialogDefault1.Hide();
        // panelUntouch stays hidden while dialogDefault2 is still shown. panelTeamWinner returns
        // only after both dialogs and panelUntouch are gone.
        Assert.False(windows.panelUntouch.isActive);
        windows.dialogDefault2.Hide();
        windows.panelUntouch.Hide();
        Assert.True(windows.panelTeamWinner.isActive);
    }

    [Fact]
    public void AWindowNotOverlayingEqualsQueuesThemAndTheLayerStaysWhileAWindowOfAnySlotShows()
    {
        windows.dialogDefault1.Show();
        // With overlay of equals turned off, the equal-rank dialogDefault1 is queued instead of
        // staying beside it.
        windows.dialogDefault2.isOverlayEqual = false;
        windows.dialogDefault2.Show();
        Assert.True(windows.dialogDefault1.isQueued);
        Assert.False(windows.dialogDefault1.isActive);

        windows.dialogDefault2.Hide();
        Assert.True(windows.dialogDefault1.isActive);
        windows.textWarning.SetText("Round ends");
        // Two frames without a fresh SetText hide textWarning. The Window layer stays shown
        // because dialogDefault1 is still active.
        EngineLoop.Frame();
        EngineLoop.Frame();
        Assert.False(windows.textWarning.isActive);
        Assert.True(LayerShown(CanvasGroupType.Window));
    }

    [Fact]
    public void APerFrameWindowHidesUnlessItIsSetAgainEachFrame()
    {
        // Setting the text again each frame keeps the window. Two frames without a new SetText
        // hide it.
        windows.textNotification.SetText("hello");
        EngineLoop.Frame();
        windows.textNotification.SetText("hello");
        EngineLoop.Frame();
        Assert.True(windows.textNotification.isActive);

        EngineLoop.Frame();
        EngineLoop.Frame();
        Assert.False(windows.textNotification.isActive);
    }

    [Fact]
    public void ABlockingLayerHidesTheLayersBelowUntilEveryBlockerReleasesThem()
    {
        windows.panelTeamWinner.Show();
        UI_PlayMenuController menu = UI_PlayMenuController.instance;

        // Enabling both PauseMenu and Dialog hides the Window layer. Releasing Dialog brings back
        // only PauseMenu, and Window returns once PauseMenu is released too.
        menu.EnableCanvasGroup(CanvasGroupType.PauseMenu);
        menu.EnableCanvasGroup(CanvasGroupType.Dialog);
        Assert.False(LayerShown(CanvasGroupType.Window));
        Assert.False(LayerShown(CanvasGroupType.PauseMenu));

        menu.DisableCanvasGroup(CanvasGroupType.Dialog);
        Assert.True(LayerShown(CanvasGroupType.PauseMenu));
        Assert.False(LayerShown(CanvasGroupType.Window));

        menu.DisableCanvasGroup(CanvasGroupType.PauseMenu);
        Assert.True(LayerShown(CanvasGroupType.Window));
    }

    [Fact]
    public void AModalDialogAnswersTheButtonPressedWithItsTagAndCloses()
    {
        Answer answer = new Answer();
        // Tag 7 and the Answer receiver go to the dialog. Pressing OK should report "OK 7" once
        // and close it.
        windows.dialogDefault1.Show("Leave the match?", "Your points stay", 7, answer);
        Assert.Contains("textTitle \"Leave the match?\"", Host.Program.Run("show dialogDefault1"));

        Host.Program.Run("click dialogDefault1/OK");

        Assert.Equal(new[] { "OK 7" }, answer.got);
        Assert.False(windows.dialogDefault1.isActive);
    }
}
