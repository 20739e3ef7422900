/*
 * Tests how navigation input reaches the UI, then the message queue, ShowPanel and the dialog
 * handler. The navigation tests start at the splash with Program.Start and wait 5 seconds to reach
 * the slot chooser. They then feed input either through Play steps or by calling
 * DistributeUIEvents directly. The last test checks that each message, panel and dialog calls its
 * callback exactly once, however often it is dismissed.
 */
using System.Collections.Generic;
using SaveLoad7gen;
using UnityEngine;
using UnityEngine.InputSystem;
using _velleTo.Scripts;
using Xunit;

public class NavigationTests : GameTest
{
    /// <summary>
    /// Defaults to Performed, because only that phase is meant to reach the panel.
    /// </summary>
    static InputAction.CallbackContext Down(InputActionPhase phase = InputActionPhase.Performed)
    {
        return new InputAction.CallbackContext(new Vector2(0, -1), phase);
    }

    [Fact]
    public void OnlyPerformedNonZeroDebouncedNavigationReachesTheActivePanel()
    {
        Program.Start();
        Play("wait 5");
        int received = 0;
        // Counts each navigation event that reaches the slot chooser.
        Find<NavigableObject>("Choose Game Slot").onNavigate.AddListener(context => received++);
        var events = Find<DistributeUIEvents>("Event System");

        // Spaced apart, so that only the debounce can drop the last one.
        events.OnNavigate(Down(InputActionPhase.Started));
        // The Started call and the zero vector "nav 0 0" are both dropped. Of the two Performed
        // calls back to back, the second falls to the debounce, which leaves exactly 1.
        Play("wait 0.1", "nav 0 0", "wait 0.1");
        events.OnNavigate(Down());
        events.OnNavigate(Down());
        Assert.Equal(1, received);

        // The one move down selects slot 2, and choosing a player there occupies it.
        Play("navclick", "click Player 1");
        Assert.True(SaveLoadGame.saveLoadGame.GetSlotData(2).slotOccupied);
    }

    [Fact]
    public void TheKeyboardAloneStartsANewGameAfterTheSettingsAndShowsWhatIsSelected()
    {
        Program.Start();
        Play("wait 5", "click Settings", "click Close", "nav 0 -1");
        // "> " marks the selected item in the Screen text.
        Assert.Contains("> Slot 2: New Game", Screen);

        // Each wait keeps the debounce from dropping the next move.
        Play("navclick", "nav 0 -1", "wait 0.1", "navclick");
        Assert.Contains("[Difficulty Dialog]", Screen);
        Play("nav 0 -1", "wait 0.1", "navclick");
        Assert.Contains("> [x] Medium", Screen);
        Play("nav 0 -1", "wait 0.1", "nav 0 -1", "wait 0.1", "navclick");

        Assert.Equal("Canoe Dodge Level 0", SceneName);
        Assert.True(SaveLoadGame.saveLoadGame.GetSlotData(2).slotOccupied);
        Assert.Equal(("player2", "medium"), (SaveLoadGame.saveLoadGame.activeGameData.player, SaveLoadGame.saveLoadGame.activeGameData.difficulty));
    }

    [Fact]
    public void MessagesAndDialogsCallBackOnce()
    {
        StartNewGame();
        int calls = 0;
        // The callback waits until the last queued message is dismissed, so it stays at 0 after
        // the first OK.
        Message.ShowMessages(() => calls++, "First", "Second");
        Play("click OK");
        Assert.Contains("[Message] Second", Screen);
        Assert.Equal(0, calls);
        Play("click OK");
        Assert.Equal(1, calls);

        // Running out the timeout also calls back and removes the message: the count goes from 1
        // to 2.
        Message.ShowMessageWithTimeout("Soon gone", 1, () => calls++);
        Play("wait 1");
        Assert.DoesNotContain("[Message]", Screen);
        Assert.Equal(2, calls);
        Message.ShowMessageWithTimeout("Soon gone", 1);
        Play("click OK");
        Message.ShowMessage("Stays", () => calls++);
        // A message without a timeout is still shown after a second and only calls back when OK is
        // clicked.
        Play("wait 1");
        Assert.Contains("[Message] Stays", Screen);
        Play("click OK");
        Assert.Equal(3, calls);

        var panel = new GameObject("Panel");
        panel.AddComponent<Canvas>().enabled = false;
        panel.AddComponent<NavigableObject>();
        var showPanel = panel.AddComponent<ShowPanel>();
        // One frame runs before Show, so the new components get to start first.
        EngineLoop.Frame();
        showPanel.Show(() => calls++);
        Assert.True(panel.GetComponent<Canvas>().enabled);
        showPanel.Dismiss();
        // The second Dismiss adds no call; the count goes only from 3 to 4.
        showPanel.Dismiss();
        Assert.False(panel.GetComponent<Canvas>().enabled);
        Assert.Equal(4, calls);

        var dialog = new GameObject("Dialog");
        dialog.AddComponent<Canvas>();
        var handler = dialog.AddComponent<CanoeDialogHandler>();
        var results = new List<string>();
        handler.ShowDialog(results.Add);
        handler.FinishDialog("Yes");
        // Only the first result is passed on; later ones are ignored.
        handler.FinishDialog("No");
        Assert.Equal(new[] { "Yes" }, results);
    }
}
