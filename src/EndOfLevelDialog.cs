/*
 * Shows the end-of-level dialog over a hidden HUD; its Next Level button closes it, shows the HUD
 * again and sends the canoe that ShowEndOfLevelDialog stored on to the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using _velleTo.Scripts;

/// <summary>
/// Shown once the level's message is closed; its button goes on to the next level.
/// </summary>
public class EndOfLevelDialog : NavigablePanel {

  Canvas endOfLevelDialog;
  CanoeDodgingController canoe;
  NavigableObject navigableObject;
  public Button nextLevelBtn;

  void Start () {
    endOfLevelDialog = GetComponent<Canvas>();
    navigableObject = GetComponent<NavigableObject>();
    this.selectableItems = new SelectableItemsHandler {
        selectables = new Selectable[] { nextLevelBtn }
    };
    this.ModifyNavigateEvents(() => endOfLevelDialog.enabled);
  }

  public void ShowEndOfLevelDialog(CanoeDodgingController theCanoe) {
    HUD.SetHUDVisible(false);
    endOfLevelDialog.enabled = true;
    canoe = theCanoe;
    navigableObject.setActiveNavigableObject();
  }

  public void NextLevel() {
    endOfLevelDialog.enabled = false;
    navigableObject.resetActiveNavigableObject();
    HUD.SetHUDVisible(true);
    // canoe is set only in ShowEndOfLevelDialog, so NextLevel must come after it.
    canoe.GoToNextLevel();
  }
}
