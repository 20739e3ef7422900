using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mute flags live in statics; the component only loads them. The first instance survives scene
/// loads and later ones do nothing.
/// </summary>
public class SoundPreferences : MonoBehaviour
{
    // static members are the actual preferences themselves;
    static public bool muteBackgroundMusic = false;
    static public bool muteAllSound = false;

    // static members are stored in PlayerPrefs with the following key
    static private string muteAllSoundKey = "muteAllSound7Gen";
    static private string muteBackgroundMusicKey = "muteBackgroundMusic7Gen";

    static private SoundPreferences singleton = null;

    void Awake() {
        if ( SoundPreferences.singleton == null ) {
            SoundPreferences.singleton = this;
            DontDestroyOnLoad(this);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        ReadPlayerPrefs();
    }

    static public void ReadPlayerPrefs() {
        // A missing key reads as 0, which means not muted.
        SoundPreferences.muteAllSound = PlayerPrefs.GetInt(SoundPreferences.muteAllSoundKey,0) != 0;
        SoundPreferences.muteBackgroundMusic = PlayerPrefs.GetInt(SoundPreferences.muteBackgroundMusicKey,0) != 0;
    }
    
    static public void WritePlayerPrefs() {
        PlayerPrefs.SetInt(SoundPreferences.muteAllSoundKey, SoundPreferences.muteAllSound ? 1 : 0);
        PlayerPrefs.SetInt(SoundPreferences.muteBackgroundMusicKey, SoundPreferences.muteBackgroundMusic ? 1 : 0);
    }

    

    
}
