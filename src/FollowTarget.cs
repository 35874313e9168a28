/*
 * Each LateUpdate, the object optionally moves to the target position plus a 2D offset, keeping
 * its own z. Its x and y are then clamped into border ranges. Running in LateUpdate means the
 * target has already moved during Update this frame.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {
    public Transform target;
    public Vector2 deviation;
    /// <summary>
    /// x is the lowest allowed x and y the highest; if x exceeds y, the second check wins and the
    /// result is y.
    /// </summary>
    public Vector2 horizontalBorderForScene;
    /// <summary>
    /// The order is reversed here: x is the highest allowed y and y the lowest. For example, (5,
    /// -3) keeps y between -3 and 5.
    /// </summary>
    public Vector2 verticalBorderForScene;
    public bool isFollow = true;
    public bool isHorizontalBorder = true;
    public bool isVerticalBorder = true;

    void LateUpdate()
    {
        if (isFollow && target != null)
        {
            transform.position = new Vector3(target.position.x + deviation.x, target.position.y + deviation.y, transform.position.z);
        }

        if (isHorizontalBorder)
        {
            if (transform.position.x <= horizontalBorderForScene.x)
            {
                transform.position = new Vector3(horizontalBorderForScene.x, transform.position.y, transform.position.z);
            }
            if (transform.position.x >= horizontalBorderForScene.y)
            {
                transform.position = new Vector3(horizontalBorderForScene.y, transform.position.y, transform.position.z);
            }
        }

        if (isVerticalBorder)
        {
            if (transform.position.y >= verticalBorderForScene.x)
            {
                transform.position = new Vector3(transform.position.x, verticalBorderForScene.x, transform.position.z);
            }
            if (transform.position.y <= verticalBorderForScene.y)
            {
                transform.position = new Vector3(transform.position.x, verticalBorderForScene.y, transform.position.z);
            }
        }
    }
}
