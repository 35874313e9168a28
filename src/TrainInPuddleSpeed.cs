/*
 * Slows the train in mud. Entering a Soil trigger caps both speeds at 4. While its x velocity
 * exceeds 4, each frame pushes it backward with a relative force of 200, until it drops to 4 or
 * below.
 */
using UnityEngine;

public class TrainInPuddleSpeed : MonoBehaviour
{
    TrainMove _trainMove;
    bool addDragForce = false;

    // Update is called once per frame
    void Update()
    {
        if (addDragForce == true)
        {
            if (_trainMove.actualVelocity.x > 4)
            {
                _trainMove.TrainAddRelativeForce(-Vector2.right * 200, 1);
            }
            else
            {
                // Once braking is cleared it stays off until the next Soil entry, and the speed
                // caps hold the train from then on.
                addDragForce = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            // The train is looked up on entry, and Update uses _trainMove only once addDragForce
            // is true.
            _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
            addDragForce = true;
            _trainMove.frontMaxSpeed = 4;
            _trainMove.backMaxSpeed = 4;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            // Leaving the mud gives the train its own caps back.
            _trainMove.backMaxSpeed = 4;
            _trainMove.frontMaxSpeed = 8;
        }
    }
}
