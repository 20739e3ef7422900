using UnityEngine;

/// <summary>
/// Applies SoundPreferences to the level: all sound through the listener's volume, and the
/// background music, which plays again when it is not muted.
/// </summary>
public class ManageSound : MonoBehaviour
{
    public static ManageSound currentManageSound;
    public AudioSource backgroundMusic;

    void Awake()
    {
        currentManageSound = this;
        if (backgroundMusic == null)
            backgroundMusic = GetComponent<AudioSource>();
    }

    void OnDestroy()
    {
        if (currentManageSound == this)
            currentManageSound = null;
    }

    public static void DoApplyPreferences()
    {
        if (currentManageSound != null)
            currentManageSound.ApplyPreferences();
    }

    public static void DoStopBackgroundMusic()
    {
        if (currentManageSound != null)
            currentManageSound.backgroundMusic.Stop();
    }

    public void ApplyPreferences()
    {
        AudioListener.volume = SoundPreferences.muteAllSound ? 0 : 1;
        backgroundMusic.mute = SoundPreferences.muteBackgroundMusic;
        if (!backgroundMusic.mute && !backgroundMusic.isPlaying)
            backgroundMusic.Play();
    }
}
