using UnityEngine;
using UnityEngine.UI;

public class SettingsButton : MonoBehaviour
{
    public GameObject settingsUI;
    private SettingsPanel settings;
    
    // Start is called before the first frame update
    void Start()
    {
        // With no settingsUI assigned, the first SettingsPanel found in the scene is used.
        if ( settingsUI == null ) {
            settings = (SettingsPanel)FindObjectOfType(typeof(SettingsPanel));
        }
        else {
            settings = settingsUI.GetComponent<SettingsPanel>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Event handler for button click
    public void ShowSettings() {
        settings.ShowSettings();
    }
}
