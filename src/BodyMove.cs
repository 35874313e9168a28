using UnityEngine;

/// <summary>
/// A food exit bar that slides open and back with its TweenPosition.
/// </summary>
public class BodyMove : MonoBehaviour
{
    public void MovePlayForward()
    {
        GetComponent<TweenPosition>().PlayForward();
    }

    public void MovePlayReverse()
    {
        GetComponent<TweenPosition>().PlayReverse();
    }
}
