/*
 * Colors a tab's Image with either the highlight or the background color; the Image is fetched in
 * Awake, so HighlightTab works before Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreferenceTab : MonoBehaviour {

  public GameObject panel;

  public Color highlightColor;
  public Color backgroundColor;
  private Image tabImage;

  // Use this for initialization
  void Awake () {
    tabImage = GetComponent<Image> ();
  }

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

  public void HighlightTab(bool doHighlight) {
    if (doHighlight) {
      tabImage.color = highlightColor;
    } else {
      tabImage.color = backgroundColor;
    }
  }
}
