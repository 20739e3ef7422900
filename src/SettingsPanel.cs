/*
 * Drives a tabbed settings canvas. ShowSettings freezes the canoe game, stops the music, hides the
 * HUD, shows the canvas and picks a tab. Close saves through the optional delegate, then either
 * re-enables the slot dialog canvas or resumes play, the HUD and sound. Tabs are matched by
 * prefName; input handlers switch tabs on left/right and forward up/down and click to the active
 * subpanel, only while the canvas is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;
using _velleTo.Scripts;

/// <summary>
/// Links one tab's content object, its tab header and the name used to select it.
/// </summary>
[System.Serializable]
public class PrefPanel {
    public GameObject panel;
    public PreferenceTab tab;
    public string prefName;
}

public class SettingsPanel : MonoBehaviour
{
    
    public  delegate void OpenSettings();
    public  delegate void SaveSettings();

    [NonReorderable]
    public PrefPanel[] panels;
    public OpenSettings openSettings;
    public SaveSettings saveSettings;
    public Canvas chooseGameSlotDialog;
    
    /// <summary>
    /// Index into panels of the shown tab. It keeps its last value if ChangePanel gets a name that
    /// matches nothing.
    /// </summary>
    private int activePanelIndex;
    private Canvas settings;
    private NavigableObject navigableObject;
    private bool initialPanelChosen = false;

   void Awake() {
        settings = GetComponent<Canvas>();
        navigableObject = GetComponent<NavigableObject>();        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangePanel(string panelName) {

        Debug.Log("Called ChangePanel with panelName " + panelName);

        // Recorded even when no panel matches the name.
        activePanel = panelName; // keep track of this if we reopen the panel.
    
        int i = 0;
        foreach(PrefPanel prefPanel in panels) {
            // Every panel is visited, so only matching ones are shown and highlighted and all
            // others are hidden.
            bool isActive = (prefPanel.prefName == panelName);
            if ( isActive ) {
                activePanelIndex = i;
                Debug.LogFormat("Changing panel to {0}, active index to {1}", panelName, activePanelIndex);
            }
            prefPanel.tab.HighlightTab( isActive );
            prefPanel.panel.SetActive( isActive );
            i++;
        };        
    }

    private string activePanel = "Sound";
    /// <summary>
    /// NextPanel and PreviousPanel index this list with activePanelIndex from panels, so both
    /// arrays must list the tabs in the same order.
    /// </summary>
    private string[] panelLabels = {"Sound","Player","Difficulty"};

    public void ShowSettings(string choosePanel=null) {
        Debug.Log("Called ShowSettings in SettingsPanel");
        
        // Pause everything
        CanoeDodgingController.Freeze = true;
        ManageSound.DoStopBackgroundMusic();
        HUD.SetHUDVisible(false);

        settings.enabled = true;

        navigableObject.setActiveNavigableObject();
        
        if ( openSettings != null ) {
            Debug.Log("Called openSettings in SettingsPanel");
            openSettings();
        }
        
        if ( choosePanel != null ) {
            ChangePanel(choosePanel);
        }
        else {
            // Without an explicit choice, the remembered tab is applied only on the first open;
            // later opens keep whatever tab is already showing.
            if ( !initialPanelChosen ) {   // if we haven't chosen an intial panel, go to the saved one
                ChangePanel(activePanel);
                initialPanelChosen = true;
            }
        }
        
    }

    public void Close() {
        if ( saveSettings != null ) {
            saveSettings();
        }
        
        settings.enabled = false;

        // Uses Unity's object truth test, so an unassigned or destroyed canvas takes the in-game
        // branch.
        if ( chooseGameSlotDialog ) {
            chooseGameSlotDialog.enabled = true;
        } else {
            HUD.SetHUDVisible(true);
            CanoeDodgingController.Freeze = false;
            ManageSound.DoApplyPreferences();
        }

        navigableObject.resetActiveNavigableObject();
    }

    public void NextControl(InputAction.CallbackContext context) {
        Debug.Log(context);
        if ( context.phase == InputActionPhase.Performed ) {
            SelectNextControl();
        }
    }

    public void SelectNextControl() {
    }

    public string NextPanel() {  // called by subpanels
        int nextIndex = activePanelIndex + 1;
        // Wraps around: from index 2 it returns index 0, "Sound".
        if ( nextIndex >= panelLabels.Length ) {
            nextIndex = 0;
        }
        return panelLabels[nextIndex];
    }

    public string PreviousPanel() {  // called by subpanels
        int nextIndex = activePanelIndex - 1;
        // From index 0 it wraps to the last label, "Difficulty".
        if ( nextIndex < 0 ) {
            nextIndex = panelLabels.Length-1;
        }
        return panelLabels[nextIndex];
    }

    public void OnNavigate(InputAction.CallbackContext context) {

        if ( !settings.enabled || context.phase != InputActionPhase.Performed ) { return; }
    
        Vector2 v = context.ReadValue<Vector2>();
        Debug.LogFormat("SettingsPanel.OnNavigate, vector = {0}, phase = {1}", v.ToString(), context.phase.ToString());

        // The 0.5 dead zone and the else-if order give horizontal input priority, so a diagonal of
        // (0.7, 0.7) changes tab.
        if ( v.x > 0.5f ) {
            ChangePanel(NextPanel());
        }
        else if ( v.x < -0.5f ) {
            ChangePanel(PreviousPanel());
        }
        else if ( v.y > 0.5f ) {
            Debug.Log("Sending SelectControlUp");
            // Only the active subpanel's GameObject receives the event, on components implementing
            // INavigateSelectableItems.
            ExecuteEvents.Execute<INavigateSelectableItems>(panels[activePanelIndex].panel, null, (x, y) => x.SelectControlUp());
        }
        else if ( v.y < -0.5f ) {
            Debug.Log("Sending SelectControlDown");
            ExecuteEvents.Execute<INavigateSelectableItems>(panels[activePanelIndex].panel, null, (x, y) => x.SelectControlDown());
        }        
    }

    public void OnNavigateClick(InputAction.CallbackContext context) {
       if ( !settings.enabled || context.phase != InputActionPhase.Performed ) { return; }
       Debug.LogFormat("SettingsPanel.OnNavigateClick, phase = {0}", context.phase.ToString());

       var selectedControl = panels[activePanelIndex].panel.GetComponent<NavigablePanel>().selectedControl();
       Debug.LogFormat("SettingsPanel selected control = {0}", selectedControl.gameObject.name);

       // Buttons are clicked through onClick, and toggles are flipped, which raises their
       // onValueChanged. Other selectables are ignored.
       if ( selectedControl is Button ) {
           (selectedControl as Button).onClick.Invoke();
           Debug.Log("Saw button click");
       }
       else if ( selectedControl is Toggle ) {
           (selectedControl as Toggle).isOn = !(selectedControl as Toggle).isOn;
           Debug.Log("Saw toggle click");
       }
    }

    public void OnSubmit(InputAction.CallbackContext context) {
        // There is no phase check here; Close disables the canvas, so only the first phase
        // delivered while it is open gets through.
        if ( !settings.enabled ) { return; }
        Debug.LogFormat("SettingsPanel.OnSubmit, phase = {0}", context.phase.ToString());
        Close();
    }
    
}
