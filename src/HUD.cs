using UnityEngine;

/// <summary>
/// The in-level overlay; dialogs hide it through the static call, which does nothing where the
/// scene has no HUD.
/// </summary>
public class HUD : MonoBehaviour
{
    private static HUD hud;
    private Canvas hudCanvas;

    void Awake()
    {
        hud = this;
        hudCanvas = GetComponent<Canvas>();
    }

    public static void SetHUDVisible(bool visible)
    {
        if (hud)
            hud.hudCanvas.enabled = visible;
    }
}
