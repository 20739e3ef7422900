using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MuteSoundButton : MonoBehaviour {

  public Sprite mutedButtonSprite;
  public Sprite notMutedButtonSprite;
  public Image muteButtonImage;
  private bool muted = false;
  private float audioVolume;

  // Use this for initialization
  void Start () {
    // Starting volume is kept so that unmuting before any mute restores it.
    audioVolume = AudioListener.volume;
  }

  // Update is called once per frame
  void Update () {
		
	}

  /// <summary>
  /// Muting stores the current listener volume and sets it to 0; unmuting puts the stored volume
  /// back.
  /// </summary>
  public void ToggleMuteButton() {
    if (muted) {
      muted = !muted;
      // change sprite.
      muteButtonImage.sprite = notMutedButtonSprite;
      // turn the volume on.
      AudioListener.volume = audioVolume;
    } else {
      muted = !muted;
      // change sprite
      muteButtonImage.sprite = mutedButtonSprite;
      // turn the volume off.
      audioVolume = AudioListener.volume;
      AudioListener.volume = 0;
    }
  }
}
