/*
 * Runs the title flow: after splashDuration seconds it opens the slot chooser, then reacts to slot
 * clicks by remembering slotChoice and opening the matching follow-up dialog. Choosing a new game
 * subscribes to ChoosePlayer.sendPlayerToMe. The chosen name creates the save in slotChoice,
 * unsubscribes, and opens the difficulty dialog, whose callback loads the level scene. Dialog
 * buttons pass their choices as strings, parsed case-insensitively into the enums.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem.UI;
using UnityEngine.SceneManagement;
using SaveLoad7gen;
using _velleTo.Scripts;

public class StartGameDialog : MonoBehaviour
{
    public Canvas splashScreen;
    public float splashDuration = 5.0f;
    public ChooseGameSlotDialog chooseGameSlotDialog;
    public SlotOccupiedDialog slotOccupiedDialog;
    public NewGameAreYouSureDialog newGameAreYouSureDialog;
    public ChoosePlayer selectPlayerDialog;
    public SimpleDialog settingsDialog;
    public SlotFinishedGameDialog slotFinishedDialog;
    public SimpleDialog difficultyDialog;
    
    public SaveLoadGame saveLoadGame;

    [System.Serializable]
    public enum ChoiceSavedGameSlot {ContinueGame, GoBackToSlots, NewGame};

    private enum SplashState {waiting, showing, finished};
    /// <summary>
    /// It starts in showing, so the chooser opens on time without saveFileLoaded; a waiting state
    /// would hold it until that call.
    /// </summary>
    private SplashState splashState = SplashState.showing;

    private int slotChoice;
    private ChoosePlayer choosePlayer;

    void Awake() {
        choosePlayer = selectPlayerDialog.GetComponent<ChoosePlayer>();
    }
    
    // Start is called before the first frame update
    void Start()
    {
        saveLoadGame = SaveLoadGame.saveLoadGame;
    }

    private float timeElapsed = 0.0f;

    // Update is called once per frame
    void Update()
    {
        // Setting finished makes this fire once. With splashDuration 5, it fires on the first
        // frame where elapsed time exceeds 5.
        if ( (timeElapsed > splashDuration) && (splashState == SplashState.showing) ) {
            chooseGameSlotDialog.ShowDialog(saveLoadGame);
            splashState = SplashState.finished;
        }
        timeElapsed += Time.deltaTime;
    }

    public void saveFileLoaded() {
        if ( splashState == SplashState.waiting ) {
            splashState = SplashState.showing;
        }
    }

    public enum ChoiceAreYouSureNewGame {GoBackToSlots, NewGame};
    
    public void ShowOccupiedSlotDialog(int slot) {
        slotChoice = slot;
        chooseGameSlotDialog.CloseDialog();
        slotOccupiedDialog.ShowDialog();
    }

    public void ShowFinishedGameDialog(int slot) {
        slotChoice = slot;
        chooseGameSlotDialog.CloseDialog();
        slotFinishedDialog.ShowDialog();
    }
    
    public void GameSlotChoice(string choiceSavedGameSlotString) {
        // Parsing ignores case, so "newgame" selects NewGame. An unparsable string only logs an
        // error and leaves the dialogs open.
        if ( System.Enum.TryParse(choiceSavedGameSlotString, true, out ChoiceSavedGameSlot choiceSavedGameSlot) ) {
            // Both follow-up dialogs are closed, since either one may have sent the choice.
            slotOccupiedDialog.CloseDialog();
            slotFinishedDialog.CloseDialog();
            switch ( choiceSavedGameSlot ) {
                 case ChoiceSavedGameSlot.ContinueGame:
                    saveLoadGame.ContinueWithGameSlot(slotChoice);
                    break;
                 case ChoiceSavedGameSlot.NewGame:
                    // Subscribed before confirmation; AreYouSureNewGame removes it again on
                    // GoBackToSlots.
                    choosePlayer.sendPlayerToMe += SetPlayerSelectionForNewGame;
                    newGameAreYouSureDialog.ShowDialog();
                    break;
                 case ChoiceSavedGameSlot.GoBackToSlots:
                    chooseGameSlotDialog.ShowDialog(saveLoadGame);
                    break;
                 default:
                    break;
            }
        }
        else {
            Debug.LogErrorFormat("Couldn't parse string '{0}' into enum ChoiceSavedGameSlot", choiceSavedGameSlotString);
        }
    }

    public void AreYouSureNewGame(string choiceAreYouSureNewGameString) {
        // An unparsable string is ignored here without logging.
        if ( System.Enum.TryParse(choiceAreYouSureNewGameString, true, out ChoiceAreYouSureNewGame choice) ) {
            newGameAreYouSureDialog.CloseDialog();
            switch ( choice ) {
                case ChoiceAreYouSureNewGame.GoBackToSlots:
                    choosePlayer.sendPlayerToMe -= SetPlayerSelectionForNewGame;
                    chooseGameSlotDialog.ShowDialog(saveLoadGame);
                    break;
                case ChoiceAreYouSureNewGame.NewGame:
                    selectPlayerDialog.ShowDialog();
                    break;
                default:
                    break;
            }
        }
    }

    public void NewGameForUnoccupiedSlot(int slot) {
        slotChoice = slot;
        // Unlike an occupied slot, an empty slot goes straight to player selection without
        // confirmation.
        choosePlayer.sendPlayerToMe += SetPlayerSelectionForNewGame;
        chooseGameSlotDialog.CloseDialog();
        selectPlayerDialog.ShowDialog();
    }

    public void ShowSettings() {
        settingsDialog.Open();
    }
    
    private void SetPlayerSelectionForNewGame(string player) {
        Obtenia.Log("Calling SetPlayerSelectionForNewGame");
        saveLoadGame.NewGameWithSlot(slotChoice, player);
        selectPlayerDialog.CloseDialog();
        choosePlayer.sendPlayerToMe -= SetPlayerSelectionForNewGame;  // only send name once per dialog opening
        difficultyDialog.Open(StartLevel);

    }

    /// <summary>
    /// A scene build index used instead of the saved level in development builds when GetLevelName
    /// gives a non-null name for it. Being static, it persists across scene loads.
    /// </summary>
    static public int forceLevel;

    private void StartLevel() {
        if ( Debug.isDebugBuild && SaveLoadGame.GetLevelName(forceLevel) != null ) {
            SceneManager.LoadScene(forceLevel);
        }
        else {
            // Otherwise loads the scene for the active game's stored level.
            SceneManager.LoadScene(SaveLoadGame.saveLoadGame.activeGameData.level);    
        }
    }

    public void ChangeLevelOverride(int theLevel) {
        if ( Debug.isDebugBuild ) {
            // Ignored outside development builds.
            forceLevel = theLevel;
        }
    }

}
