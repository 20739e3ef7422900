/*
 * Dialog shown when health runs out. ShowResetLevelDialog stores the canoe, hides the HUD, shows
 * the current level in the text and takes navigation focus. Its buttons restart the level, restart
 * and then open the Difficulty settings, or quit the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using _velleTo.Scripts;
using SaveLoad7gen;

public class ResetLevelDialog : NavigablePanel {

  Canvas resetLevelDialog;
  CanoeDodgingController canoe;
  public Text messageText;
  SettingsPanel settings;
  _velleTo.Scripts.NavigableObject navigableObject;
  public Button startOverBtn;
  public Button changeDifficultyBtn;
  public Button saveGameAndQuitBtn;

	// Use this for initialization
	void Start () {
    resetLevelDialog = GetComponent<Canvas>();
    settings = (SettingsPanel) FindObjectOfType(typeof(SettingsPanel));
    navigableObject = GetComponent<_velleTo.Scripts.NavigableObject> ();
    this.selectableItems = new SelectableItemsHandler {
        selectables = new Selectable[] {
            startOverBtn, changeDifficultyBtn, saveGameAndQuitBtn
        }
    };
    // Navigation events are handled only while the dialog's canvas is enabled.
    this.ModifyNavigateEvents(
        () => resetLevelDialog.enabled,
        null,
        null);
	}
  
	// Update is called once per frame
	void Update () {
		
	}

  public void ResetLevel() {
    resetLevelDialog.enabled = false;
    navigableObject.resetActiveNavigableObject();
    HUD.SetHUDVisible(true);
    // canoe is set only by ShowResetLevelDialog, which must run before any button handler.
    canoe.StartOver(showDifficultyDialog: false);
  }

  public void ShowDifficultySettings() {
    // Closes the dialog and restarts without the difficulty dialog first, then opens settings on
    // the Difficulty tab.
    ResetLevel();
    settings.ShowSettings("Difficulty");
  }

  public void SaveGameAndQuit() {
    resetLevelDialog.enabled = false;
    // Application.Quit has no effect when running inside the Unity editor.
    Application.Quit();
  }

  public void ShowResetLevelDialog(CanoeDodgingController theCanoe) {
    messageText.text = string.Format("You are out of health points! " +
        "You have to go back to the beginning of level {0}!",
        Game1Startup.CurrentUserLevel());
    HUD.SetHUDVisible(false);
    resetLevelDialog.enabled = true;
    canoe = theCanoe; // so we can reset
    navigableObject.setActiveNavigableObject();
  }
}
