/*
 * Forwards the UI arrow buttons' press and release events to the ArrowButtonInput on the canoe
 * controller's object, which is looked up in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PassArrowInput : MonoBehaviour {

  ArrowButtonInput canoe;
  // Use this for initialization
  void Start () {
    canoe = CanoeDodgingController.Controller.GetComponent<ArrowButtonInput>();
  }

  // Update is called once per frame
  void Update () {
		
	}

  public void LeftArrowUp() {
    canoe.LeftArrowUp();
  }
  public void LeftArrowDown() {
    canoe.LeftArrowDown();
  }
  public void RightArrowUp() {
    canoe.RightArrowUp();
  }
  public void RightArrowDown() {
    canoe.RightArrowDown();
  }
}
