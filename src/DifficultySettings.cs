/*
 * Mirrors this component's active state into the static DifficultyToggle.enableDifficultyToggle
 * flag, setting it true on enable and false on disable, and logs each change; Start and Update do
 * nothing.
 */
using Dreamteck.Splines;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class DifficultySettings : MonoBehaviour {
    void Start() { }
    void Update() { }
    void OnEnable() {
        Debug.Log("DifficultySettings was enabled");
        DifficultyToggle.enableDifficultyToggle = true;
    }
    void OnDisable() {
        Debug.Log("DifficultySettings was disabled");
        DifficultyToggle.enableDifficultyToggle = false;
    }
} // DifficultySettings class
