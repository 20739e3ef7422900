/*
 * Shows a dialog by enabling the Canvas on this object and hiding the HUD. FinishDialog hides the
 * dialog again, restores the HUD and passes the result string to the callback that was given to
 * ShowDialog.
 */
using UnityEngine;

public class CanoeDialogHandler : MonoBehaviour
{
    private Canvas dialogCanvas;

    public delegate void DialogCallback(string result);

    private DialogCallback dialogCallback;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void Awake()
    {
        dialogCanvas = GetComponent<Canvas>();
    }

    void Update()
    {
        
    }

    public void ShowDialog(DialogCallback callback)
    {
        HUD.SetHUDVisible(false);
        dialogCanvas.enabled = true;
        dialogCallback = callback;
    }

    public void FinishDialog(string result)
    {
        HideDialog();
        if (dialogCallback != null)
        {
            // The stored callback is cleared before it runs. A callback that opens a new dialog
            // therefore keeps its own callback, and a repeated FinishDialog does not rerun the old
            // one.
            DialogCallback callback = dialogCallback;
            dialogCallback = null;
            callback(result);
        }
    }

    void HideDialog()
    {
        HUD.SetHUDVisible(true);
        Debug.Log("Showing HUD in CanoeDialogHandler/HideDialog");
        dialogCanvas.enabled = false;
    }
}
