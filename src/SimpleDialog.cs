using UnityEngine;
using _velleTo.Scripts;

/// <summary>
/// A dialog on its own Canvas; Close, its OK or close button, hides it and runs the callback that
/// Open was given, once. Closing it hands navigation back to the NavigableObject that was active
/// when it was shown.
/// </summary>
public class SimpleDialog : NavigablePanel
{
    public delegate void DialogCallback();

    private Canvas dialogCanvas;
    private NavigableObject navigableObject;
    private DialogCallback dialogCallback;
    private NavigableObject previousNavigableObject;

    void Awake() {
        dialogCanvas = GetComponent<Canvas>();
        navigableObject = GetComponent<NavigableObject>();
    }

    void Start() {
        ModifyNavigateEvents(() => dialogCanvas.enabled);
    }

    public void ShowDialog() {
        dialogCanvas.enabled = true;
        if (NavigableObject.activeNavigableObject != navigableObject) {
            previousNavigableObject = NavigableObject.activeNavigableObject;
        }
        navigableObject.setActiveNavigableObject();
    }

    public void CloseDialog() {
        dialogCanvas.enabled = false;
        if (NavigableObject.activeNavigableObject == navigableObject) {
            NavigableObject.activeNavigableObject = previousNavigableObject;
        }
        previousNavigableObject = null;
    }

    public void Open(DialogCallback callback = null) {
        dialogCallback = callback;
        ShowDialog();
    }

    public void Close() {
        CloseDialog();
        // Cleared before the call, so the callback runs once even if it opens the dialog again.
        DialogCallback callback = dialogCallback;
        dialogCallback = null;
        if (callback != null) {
            callback();
        }
    }
}
