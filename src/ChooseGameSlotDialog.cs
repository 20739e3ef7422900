/*
 * Shows a three-slot save chooser on a Canvas and makes it the active navigable object. Each
 * SlotButton is filled from the save data passed to ShowDialog. Button navigation is built in
 * Start and bound again on each show, so it only responds while the canvas is enabled. CloseDialog
 * hides the canvas and resets the active navigable object.
 */
using UnityEngine;
using UnityEngine.UI;
using _velleTo.Scripts;

public class ChooseGameSlotDialog : NavigablePanel
{
    private Canvas chooseGameSlotDialog;
    private NavigableObject navigableObject;

    public GameObject[] levelOverrides = new GameObject[5];
    public SlotButton gameSlot1;
    public SlotButton gameSlot2;
    public SlotButton gameSlot3;
      
    private SaveLoad7gen.SaveLoadGame saveLoadGame;
    
    void Awake() {
        chooseGameSlotDialog = GetComponent<Canvas>();
        navigableObject = GetComponent<NavigableObject>();        
    }

    // Start is called before the first frame update
    void Start()
    {
        selectableItems = new SelectableItemsHandler() { selectables = new Selectable[] {
                                                            gameSlot1.GetComponent<Button>(), 
                                                            gameSlot2.GetComponent<Button>(), 
                                                            gameSlot3.GetComponent<Button>() 
                                                        }};

        ModifyNavigateEvents(() => chooseGameSlotDialog.enabled );
    }

    public void ShowDialog(SaveLoad7gen.SaveLoadGame gameFile) {
        Obtenia.Log("Calling ChooseGameSlotDialog.ShowDialog");
        chooseGameSlotDialog.enabled = true;
        navigableObject.setActiveNavigableObject();

        ModifyNavigateEvents(() => chooseGameSlotDialog.enabled );        
       
        // Kept so that LoadSlotButtons can refresh the slots later without an argument.
        saveLoadGame = gameFile;

        LoadSlotButtons();

        // Level override objects appear only in development builds. Every array entry must be
        // assigned, or SetActive throws on the null entry.
        foreach ( GameObject g in levelOverrides ) {
            g.SetActive(Debug.isDebugBuild);
        }
    }

    public void CloseDialog() {
        chooseGameSlotDialog.enabled = false;
        navigableObject.resetActiveNavigableObject();
    }

    public void LoadSlotButtons() {
        // Needs ShowDialog to have set saveLoadGame first; before that the field is null.
        gameSlot1.FillSlotButton(saveLoadGame.gameFile.slot1);
        gameSlot2.FillSlotButton(saveLoadGame.gameFile.slot2);
        gameSlot3.FillSlotButton(saveLoadGame.gameFile.slot3);
    }

    // event handlers
        
    // Update is called once per frame
    void Update()
    {
        
    }

}
