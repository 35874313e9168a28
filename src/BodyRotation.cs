using UnityEngine;

/// <summary>
/// A food exit bar that turns open and back with its TweenRotation.
/// </summary>
public class BodyRotation : MonoBehaviour
{
    public void RotationPlay()
    {
        GetComponent<TweenRotation>().PlayForward();
    }

    public void RotationRevert()
    {
        GetComponent<TweenRotation>().PlayReverse();
    }
}
