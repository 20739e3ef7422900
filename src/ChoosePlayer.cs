using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two player buttons; a click sends the player to everyone listening on sendPlayerToMe.
/// </summary>
public class ChoosePlayer : MonoBehaviour
{
    public delegate void SendPlayerToMe(string player);
    public SendPlayerToMe sendPlayerToMe;

    public Button selectedButton;
    private Button player1;
    private Button player2;
    private Canvas dialogCanvas;

    void Awake() {
        player1 = transform.Find("Player 1").GetComponent<Button>();
        player2 = transform.Find("Player 2").GetComponent<Button>();
        dialogCanvas = GetComponent<Canvas>();
    }

    // Event handler for the player buttons, with "player1" or "player2"
    public void SendPlayer(string player) {
        if (sendPlayerToMe != null) {
            sendPlayerToMe(player);
        }
    }

    public void SelectPlayer(string player) {
        selectedButton = ("player2" == player) ? player2 : player1;
    }

    public void ShowDialog() {
        dialogCanvas.enabled = true;
    }

    public void CloseDialog() {
        dialogCanvas.enabled = false;
    }
}
