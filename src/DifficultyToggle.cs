using UnityEngine;
using UnityEngine.UI;
using JalbeLix;

/// <summary>
/// On each difficulty Toggle: turning it on sets its level, but only while a DifficultySettings
/// panel is shown.
/// </summary>
public class DifficultyToggle : MonoBehaviour
{
    public static bool enableDifficultyToggle = false;
    public Difficulty.Level level;

    void Awake() {
        GetComponent<Toggle>().onValueChanged.AddListener(ChangedToggle);
    }

    void ChangedToggle(bool isOn) {
        if (isOn && enableDifficultyToggle) {
            Difficulty.SetDifficultyLevel(level);
        }
    }
}
