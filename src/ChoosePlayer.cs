using UnityEngine;
using UnityEngine.UI;
using _velleTo.Scripts;

/// <summary>
/// The two player buttons; a click sends the player to everyone listening on sendPlayerToMe. On
/// its own Canvas it is a dialog chosen from with up, down and a navigate-click; on the settings'
/// Player tab, with no Canvas, the settings drive the navigation.
/// </summary>
public class ChoosePlayer : NavigablePanel
{
    public delegate void SendPlayerToMe(string player);
    public SendPlayerToMe sendPlayerToMe;

    private Canvas dialogCanvas;
    private NavigableObject navigableObject;

    void Awake() {
        dialogCanvas = GetComponent<Canvas>();
        navigableObject = GetComponent<NavigableObject>();
        selectableItems.selectables = new Selectable[] {
            transform.Find("Player 1").GetComponent<Button>(),
            transform.Find("Player 2").GetComponent<Button>() };
    }

    void Start() {
        if (navigableObject) {
            ModifyNavigateEvents(() => dialogCanvas.enabled);
        }
    }

    // Event handler for the player buttons, with "player1" or "player2"
    public void SendPlayer(string player) {
        if (sendPlayerToMe != null) {
            sendPlayerToMe(player);
        }
    }

    public void SelectPlayer(string player) {
        SelectControl(("player2" == player) ? 1 : 0);
    }

    public void ShowDialog() {
        dialogCanvas.enabled = true;
        navigableObject.setActiveNavigableObject();
    }

    public void CloseDialog() {
        dialogCanvas.enabled = false;
        navigableObject.resetActiveNavigableObject();
    }
}
