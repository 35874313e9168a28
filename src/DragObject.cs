using UnityEngine;

/// <summary>
/// Moves its object up and down with the pointer's drag while enabled; the pull ring turns it on
/// when the pointer is over it.
/// </summary>
public class DragObject : MonoBehaviour
{
    void OnDrag(Vector2 delta)
    {
        if (enabled)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + delta.y, transform.localPosition.z);
        }
    }
}
