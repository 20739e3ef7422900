/*
 * Shows one save slot's summary on its button. ChooseGameSlotDialog fills it with the slot's data,
 * while a click reads the data itself by slotNumber. A click routes to the StartGameDialog in a
 * parent: a new game for an empty slot, the finished-game dialog, or the occupied-slot dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotButton : MonoBehaviour
{
    public int slotNumber = 1;
    public GameObject newGameLabel;
    public GameObject stats;
    public Text levelLabel;
    public Text level;
    public Text score;
    public Text finished;

    private StartGameDialog startGameDialog;
    
    void Awake()
    {
        // Resolved once in Awake, so the button must sit under a StartGameDialog for clicks to
        // work.
        startGameDialog = GetComponentInParent<StartGameDialog>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FillSlotButton(SaveLoad7gen.SaveLoadGame.GameData gameData) {

        if ( gameData.slotOccupied ) {
            newGameLabel.SetActive(false);
            stats.SetActive(true);

            if ( gameData.Finished() ) {
                levelLabel.enabled = false;
                level.enabled = false;
                finished.enabled = true;
            }
            else {
                levelLabel.enabled = true;
                level.enabled = true;
                finished.enabled = false;
                // Shows the level to be played next: the stored level's number plus one, so a
                // stored level numbered 2 displays 3.
                var nextLevel = SaveLoad7gen.SaveLoadGame.LevelNumberFor(gameData.level) + 1;
                level.text = nextLevel.ToString();
            }   

            // The score is shown for finished and unfinished games alike.
            score.text = gameData.score.ToString();
        }
        else {
            newGameLabel.SetActive(true);
            stats.SetActive(false);
        }
    }

    public void ClickSlotButton() {
        var g = SaveLoad7gen.SaveLoadGame.saveLoadGame.GetSlotData(slotNumber);
         if ( g.slotOccupied ) {
            // A finished game gets its own dialog instead of the occupied-slot choices.
            if ( g.Finished() ) {   // We don't offer Continue Game option, so handle this case specially
                startGameDialog.ShowFinishedGameDialog(slotNumber);
            }
            else {
                startGameDialog.ShowOccupiedSlotDialog(slotNumber);
            }
         }
         else {
            startGameDialog.NewGameForUnoccupiedSlot(slotNumber);
         }
    }

}
