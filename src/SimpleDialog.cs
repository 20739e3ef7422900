using UnityEngine;
using _velleTo.Scripts;

/// <summary>
/// A dialog on its own Canvas; Close, its OK or close button, hides it and runs the callback that
/// Open was given, once.
/// </summary>
public class SimpleDialog : NavigablePanel
{
    public delegate void DialogCallback();

    private Canvas dialogCanvas;
    private NavigableObject navigableObject;
    private DialogCallback dialogCallback;

    void Awake() {
        dialogCanvas = GetComponent<Canvas>();
        navigableObject = GetComponent<NavigableObject>();
    }

    void Start() {
        ModifyNavigateEvents(() => dialogCanvas.enabled);
    }

    public void ShowDialog() {
        dialogCanvas.enabled = true;
        navigableObject.setActiveNavigableObject();
    }

    public void CloseDialog() {
        dialogCanvas.enabled = false;
        navigableObject.resetActiveNavigableObject();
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
