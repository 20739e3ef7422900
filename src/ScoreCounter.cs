/*
 * Holds the score and shows it as text, playing the attached AudioSource when the score is set.
 * Static wrappers reach the last instance to run Awake.
 */
using UnityEngine;
using UnityEngine.UI;

using _velleTo.Scripts;

public class ScoreCounter : MonoBehaviour {

    public Text scoreText;
    private int value;
    private AudioSource bell;

    static private ScoreCounter singleton;

    public void DoSetCounter(int newValue, bool dingTheBell = true) {

        value = newValue;
        scoreText.text = value.ToString();
        if (dingTheBell) {
            DingTheBell();
        }
    }

    public int DoGetScore() {
        return value;
    }

    static public void SetCounter(int newValue, bool dingTheBell = true) {
        singleton.DoSetCounter(newValue, dingTheBell);
    }

    static public int Score() {
        return singleton.value;
    }
    
    private void Awake() {
        // Static calls go through this field, so before any Awake they fail on null.
        singleton = this;
    }

    private void Start() {
        // The bell is found in Start, so ringing it before Start fails.
        bell = this.gameObject.GetComponent<AudioSource>();
    }

    private void DingTheBell() {
        bell.Play();
    }

}
