using UnityEngine;

public class ResetController : MonoBehaviour {

  public delegate void ResetHandler();
  private static ResetHandler resetEvent;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

  /// <summary>
  /// Runs every registered handler; with none registered it does nothing.
  /// </summary>
  public static void Reset() {
    if (null != resetEvent) {
      resetEvent();
    }
  }

  public static void AddResetHandler(ResetHandler resetHandler) {
    // Handlers are never removed, so each must stay valid for as long as this static event is
    // used.
    resetEvent += resetHandler;
  }
}
