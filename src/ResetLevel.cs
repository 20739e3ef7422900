/*
 * Asset holding two handler lists: DoReset invokes the reset handlers, and ClearResetHandler
 * notifies the clear handlers and then drops both lists.
 */
using UnityEngine;

[CreateAssetMenu]
public class ResetLevel : ScriptableObject {

  public delegate void OnResetLevel();
  public OnResetLevel onResetLevel;
  public delegate void OnClearResetLevel();
  public OnClearResetLevel onClearResetLevel;

  public void DoReset() {
    onResetLevel?.Invoke();
  }

  public void ClearResetHandler() {
    onClearResetLevel?.Invoke();
    onResetLevel = null;
    onClearResetLevel = null;
  }
}
