using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Hears its GameEvent while enabled and passes the raised object on to its response.
/// </summary>
public class GameEventListener : MonoBehaviour
{
    public GameEvent gameEvent;
    public UnityEvent<Object> response;

    void OnEnable()
    {
        gameEvent.RegisterListener(this);
    }

    void OnDisable()
    {
        gameEvent.UnregisterListener(this);
    }

    public void OnEventRaised(Object obj)
    {
        response.Invoke(obj);
    }
}
