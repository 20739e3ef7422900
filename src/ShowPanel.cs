/*
 * Shows a message canvas with the HUD hidden and makes it the active navigable object. Dismiss
 * reverses that and runs the callback given to Show once.
 */
using UnityEngine;
using _velleTo.Scripts;

public class ShowPanel : NavigablePanel
{
    public delegate void MessageCallback();

    private Canvas messageCanvas;
    private NavigableObject navigableObject;
    private MessageCallback messageCallback;

    // Start is called before the first frame update
    void Start()
    {
        // These are set in Start, so calling Show before this component's Start hits null.
        messageCanvas = GetComponent<Canvas>();
        navigableObject = GetComponent<NavigableObject>();        
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Show(MessageCallback callback=null) {
        HUD.SetHUDVisible(false);
        
        messageCanvas.enabled = true;

        navigableObject.setActiveNavigableObject();

        messageCallback = callback;
    }

    public void Dismiss() {
        HUD.SetHUDVisible(true);
        Debug.Log("Showing HUD in ShowPanel/Dismiss");
        
        messageCanvas.enabled = false;

        navigableObject.resetActiveNavigableObject();

        if ( messageCallback != null ) {
            // Clearing the field before the call lets the callback call Show with a new callback
            // without that one being wiped afterward.
            var temp = messageCallback;  // in case the callback triggers more messages
            messageCallback = null;
            temp();
        }
    }
}
