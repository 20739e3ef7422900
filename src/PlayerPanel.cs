/*
 * Lets the settings screen choose between two player buttons. Awake subscribes to the settings
 * panel's open and save events and to ChoosePlayer's pick event. On open, the stored player is
 * read from the active save data, null or "none" becoming player1, and the matching button is
 * selected. On save, the selected index is turned back into a player name; only when it differs
 * from the applied player is it written to the save data and passed to the canoe controller.
 */
using _velleTo.Scripts;
using SaveLoad7gen;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPanel : NavigablePanel {

  /// <summary>
  /// currentPlayer is the player last applied, pickedPlayer the one chosen in the panel;
  /// saveSettings compares the two.
  /// </summary>
  string currentPlayer;
  string pickedPlayer;
  ChoosePlayer choosePlayer;
  Button player1;
  Button player2;

  // Use this for initialization
  void Awake() {
    // If no settings panel is found, the panel never receives open or save events.
    SettingsPanel settings = (SettingsPanel)FindObjectOfType(typeof(SettingsPanel));
    if (null != settings) {
      Obtenia.Log("Found settings panel in PlayerPanel");
      settings.saveSettings += saveSettings;
      settings.openSettings += openSettings;
    }

    choosePlayer = (ChoosePlayer)FindObjectOfType(typeof(ChoosePlayer));
    if (null != choosePlayer) {
      choosePlayer.sendPlayerToMe += pickPlayer;
    }
  }

  void Start() {
    // Requires child objects named exactly "Player 1" and "Player 2".
    player1 = transform.Find("Player 1").GetComponent<Button>();
    player2 = transform.Find("Player 2").GetComponent<Button>();
    this.selectableItems = new SelectableItemsHandler {
        selectables = new Selectable[] {
            player1, player2,
        }
    };
  }

  // Update is called once per frame
  void Update() {
		
	}

  void openSettings() {
    // With no save system present, currentPlayer is null and becomes "player1" below.
    currentPlayer = (null == SaveLoadGame.saveLoadGame) ?
        null :
        SaveLoadGame.saveLoadGame.activeGameData.player;
    if ((null == currentPlayer) ||
        ("none" == currentPlayer)) {
      currentPlayer = "player1";
    }
    pickPlayer(currentPlayer);
    choosePlayer.SelectPlayer(pickedPlayer);
    Obtenia.Log("In openSettings, pickedPlayer = {0}", pickedPlayer);
  }

  void saveSettings() {
    pickedPlayer = selectedPlayer();
    Obtenia.Log("Called saveSettings in PlayerPanel; pickedPlayer = {0}", pickedPlayer);
    // C# compares strings by value here, so saving the same player again changes nothing.
    if (currentPlayer != pickedPlayer) {
      SaveLoadGame slg = SaveLoadGame.saveLoadGame;
      if (null != slg) {
        slg.activeGameData.player = pickedPlayer;
      }
      CanoeDodgingController canoe = (CanoeDodgingController)FindObjectOfType
        (typeof (CanoeDodgingController));
      if (null != canoe) {
        canoe.ReplacePlayer(pickedPlayer);
      } else {
        Debug.Log("Couldn't find instance of CanoeDodgingController in PlayerPanel.saveSettings");
      }
      currentPlayer = pickedPlayer;
    }
  }

  string selectedPlayer() {
    int index = selectedIndex();
    // Index 0 maps to "player1"; any other index maps to "player2".
    return (index == 0) ? "player1" : "player2";
  }

  void pickPlayer(string player) {
    Obtenia.Log("pickPlayer called with player {0}", player);
    pickedPlayer = player;
    // Any name other than "player1" selects the second button.
    if ("player1" == player) {
      selectableItems.selectedControl = player1;
      selectableItems.selectedIndex = 0;
    } else {
      selectableItems.selectedControl = player2;
      selectableItems.selectedIndex = 1;
    }
  }
}
