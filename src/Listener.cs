using UnityEngine;

public class Listener : MonoBehaviour
{
    [Header("Listener")]
    public string e; // the event that this listener will respond to

    /// <summary>
    /// Empty here; subclasses override it to react to their event.
    /// </summary>
    public virtual void Send(string e) {}

    public virtual void Start()
    {
        Broker.Sub(e, this);
        Debug.Log("subscribed");
    }
}
