using UnityEngine;

/// <summary>
/// A puddle. _Color is the tint that its mud leaves on the train.
/// </summary>
public class Water : MonoBehaviour
{
    public Color _Color;
}
