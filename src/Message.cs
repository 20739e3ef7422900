/*
 * Shows one on-screen message box, shared through static methods that forward to the instance
 * stored in Awake. Showing a message hides the HUD, sets the text, enables the canvas, stores an
 * optional callback and makes the box the active navigable object. Hiding reverses these steps and
 * then runs the stored callback once. A timeout counts down in Update and hides the box through
 * the same path as OK. ShowMessages chains several messages by passing a callback that shows the
 * next one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class Message : MonoBehaviour {

  /// <summary>
  /// Set in Awake, and every static method dereferences it, so they must not run before an instance
  /// has awoken; if several instances wake, the last one is used.
  /// </summary>
  private static Message singleton;

  private Canvas messageCanvas;
  _velleTo.Scripts.NavigableObject navigableObject;
  public Text messageText;
  public delegate void MessageCallback();
  private MessageCallback messageCallback;

  bool timeoutSet = false;
  float timeLeft = 0f;

  void Awake() {
    singleton = this;
    messageCanvas = GetComponent<Canvas> ();
    navigableObject = GetComponent<_velleTo.Scripts.NavigableObject>();
  }

	// Update is called once per frame
	void Update () {
    // A hidden box skips the timeout countdown; hiding the box clears its timer, so a message shown
    // later keeps no time left over from an earlier one.
    if (!messageCanvas.enabled) {
      return;
    }

    if (timeoutSet) {
      // The timeout is counted in seconds of frame time, so a timeout of 2 lasts about 120 frames
      // at 60 fps.
      timeLeft -= Time.deltaTime;
      if (timeLeft <= 0) {
        timeoutSet = false;
        timeLeft = 0;
        // Goes through the static HideMessage rather than DoHideMessage so the HUD is restored
        // exactly as when OK is clicked.
        HideMessage();
      }
    }
	}

  void DoHideMessage() {
    timeoutSet = false;
    messageCanvas.enabled = false;
    messageText.text = "";
    navigableObject.resetActiveNavigableObject();
    if (null != messageCallback) {
      // The field is cleared before the call so the callback can show a new message with its own
      // callback without that callback being wiped, and so each callback runs only once.
      MessageCallback theCallback = messageCallback;
      messageCallback = null;
      theCallback();
    }
  }
  
  void DoShowMessage(string msg, MessageCallback callback) {
    HUD.SetHUDVisible(false);
    _velleTo.Scripts.Obtenia.Log("Hiding HUD in DoShowMessage(string, callback)");
    messageText.text = msg;
    messageCanvas.enabled = true;
    messageCallback = callback;
    navigableObject.setActiveNavigableObject();
  }
  
  /// <summary>
  /// Keeps whatever text messageText already holds.
  /// </summary>
  void DoShowMessage(MessageCallback callback) {
    HUD.SetHUDVisible(false);
    _velleTo.Scripts.Obtenia.Log("Hiding HUD in DoShowMessage(callback)");
    messageCanvas.enabled = true;
    messageCallback = callback;
    navigableObject.setActiveNavigableObject();
  }
  
  void DoShowMessageWithTimeout(string msg, float timeout, MessageCallback callback) {
    // The timer is set before showing because DoShowMessage does not touch timeoutSet or timeLeft.
    timeLeft = timeout;
    timeoutSet = true;
    DoShowMessage(msg, callback);
  }

  /**
   * When "OK" is clicked, hide the message box, and notify the callback (if there is
   * one associated with the message box)
   */
  public void OKClicked() {
    HideMessage();
  }

  public static void ShowMessage(string msg, MessageCallback callback = null) {
    singleton.DoShowMessage(msg, callback);
  }

  public static void HideMessage() {
    // The HUD is restored before the callback runs, so a callback that shows another message hides
    // the HUD again.
    HUD.SetHUDVisible(true);
    _velleTo.Scripts.Obtenia.Log("Showing HUD in HideMessage");
    singleton.DoHideMessage();
  }

  public static void ShowMessageWithTimeout(string msg, float timeout, MessageCallback callback = null) {
    singleton.DoShowMessageWithTimeout(msg, timeout, callback);
  }

  public static void ShowMessages(params string[] messages)
  {
    ShowMessages(null, messages);
  }

  public static void ShowMessages(MessageCallback callback, params string[] messages)
  {
    int numMessages = messages.Length;
    int curMessage = 0;
    // Declared as null first so the anonymous method can refer to itself when it queues the next
    // message.
    MessageCallback recursiveShowMessage = null;

    recursiveShowMessage = delegate ()
    {
      // Trace for {"a","b"}: "a" shows; OK raises curMessage to 1, so "b" shows; OK raises it to
      // 2, which equals the length, so the final callback runs. An empty array throws at
      // messages[0].
      if (++curMessage == numMessages)
      {
        if (null != callback)
        {
          callback();
        }
      }
      else
      {
        if (null != recursiveShowMessage)
        {
          ShowMessage(messages[curMessage], recursiveShowMessage);
        }
      }
    };
    ShowMessage(messages[0], recursiveShowMessage);
  }

  public void Submit(UnityEngine.InputSystem.InputAction.CallbackContext context)
  {
    // Only the Performed phase counts, so one press dismisses the box once instead of on each
    // phase of the action.
    if (context.phase == InputActionPhase.Performed)
    {
      OKClicked();
    }
  }

}
