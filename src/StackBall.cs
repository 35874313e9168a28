/*
 * Keeps a stack of balls as static triggers until the player touches the first ball. It then makes
 * every ball a solid, dynamic physics body so the stack can fall.
 */
using UnityEngine;

public class StackBall : MonoBehaviour
{
    public GameObject[] ball;

    // Use this for initialization
    void Start()
    {
        Collider2DEvent.Get(ball[0]).Event_TriggerEnter2D +=
            (go, other) =>
            {
                if (other.tag == "Player")
                {
                    for (int m = 0; m < ball.Length; m++)
                    {
                        ball[m].GetComponent<Collider2D>().isTrigger = false;
                        ball[m].GetComponent<Rigidbody2D>().isKinematic = false;
                    }
                }
            };
    }
}
