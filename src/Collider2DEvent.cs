using UnityEngine;

/// <summary>
/// Passes its object's trigger messages on to listeners, as UIEventListener does for the
/// pointer's events. Get adds it where it is missing.
/// </summary>
public class Collider2DEvent : MonoBehaviour
{
    public delegate void TriggerDelegate(GameObject go, Collider2D other);

    public TriggerDelegate Event_TriggerEnter2D;
    public TriggerDelegate Event_TriggerExit2D;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Event_TriggerEnter2D != null)
        {
            Event_TriggerEnter2D(gameObject, other);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (Event_TriggerExit2D != null)
        {
            Event_TriggerExit2D(gameObject, other);
        }
    }

    public static Collider2DEvent Get(GameObject go)
    {
        Collider2DEvent listener = go.GetComponent<Collider2DEvent>();
        if (listener == null)
        {
            listener = go.AddComponent<Collider2DEvent>();
        }
        return listener;
    }
}
