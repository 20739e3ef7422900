using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An event asset: Raise passes an object to every listener registered with it.
/// </summary>
[CreateAssetMenu]
public class GameEvent : ScriptableObject
{
    private List<GameEventListener> listeners = new List<GameEventListener>();

    public void Raise(Object obj)
    {
        // Backwards, so a listener may unregister itself while it is called.
        for (int i = listeners.Count - 1; i >= 0; i--)
            listeners[i].OnEventRaised(obj);
    }

    public void RegisterListener(GameEventListener listener)
    {
        listeners.Add(listener);
    }

    public void UnregisterListener(GameEventListener listener)
    {
        listeners.Remove(listener);
    }
}
