/*
 * Shows the two mute checkboxes on the settings subpanel and loads them from SoundPreferences in
 * Start. On each change, writes the value back to PlayerPrefs and reapplies it to the current
 * ManageSound when one exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using _velleTo.Scripts;

public class SoundPanel : NavigablePanel
{
    private Toggle checkboxMuteAll;
    private Toggle checkboxMuteBackground;

    // Start is called before the first frame update
    void Start()
    {
        checkboxMuteAll = transform.Find("Checkbox Mute All").GetComponent<Toggle>();
        checkboxMuteBackground = transform.Find("Checkbox Mute Background").GetComponent<Toggle>();

        selectableItems = new SelectableItemsHandler() { selectables = new Selectable[] {checkboxMuteBackground, checkboxMuteAll} };

        InitializeSoundPanel();
    }

    private void InitializeSoundPanel() {
        // Assigning isOn raises each toggle's onValueChanged when the value differs from what is
        // shown.
        checkboxMuteAll.isOn = SoundPreferences.muteAllSound;
        checkboxMuteBackground.isOn = SoundPreferences.muteBackgroundMusic;
    }

    // event handlers

    public void ChangeMuteAll() {
        SoundPreferences.muteAllSound = checkboxMuteAll.isOn;
        SoundPreferences.WritePlayerPrefs();
        ManageSound manageSound = ManageSound.currentManageSound;
        // With no ManageSound present, the preference is only saved.
        if ( manageSound != null ) {
            manageSound.ApplyPreferences();
        }
    }

    public void ChangeMuteBackground() {
        SoundPreferences.muteBackgroundMusic = checkboxMuteBackground.isOn;
        SoundPreferences.WritePlayerPrefs();
        ManageSound manageSound = ManageSound.currentManageSound;
        // Same pattern as ChangeMuteAll: update the static value, persist it, then reapply it if
        // possible.
        if ( manageSound != null ) {
            manageSound.ApplyPreferences();
        }
    }

}
