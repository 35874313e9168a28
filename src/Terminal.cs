/*
 * Ends a level with three player triggers along the track. The left one puts the train under
 * automatic control at moveSpeed. The middle one plays the arrival sound and then cheers 2 s
 * later. The right one stops the train, waits 3 s, logs an analytics event named _Name and loads
 * the train selection scene.
 */
using UnityEngine;
using System.Collections;

public class Terminal : MonoBehaviour
{
    public GameObject m_leftTrigger;
    public GameObject m_middleTrigger;
    public GameObject m_rightTrigger;

    TrainMove _trainMove;

    public string _Name;
    public float moveSpeed = 5;

    // Use this for initialization
    void Start()
    {
        Collider2DEvent.Get(m_leftTrigger).Event_TriggerEnter2D +=
            (go, other) =>
            {
                if (other.tag == "Player")
                {
                    // _trainMove is assigned only here, so the right trigger relies on the player
                    // having passed the left one first.
                    _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
                    _trainMove._trainControl = TrainMove.TrainControl.PCControl;
                    _trainMove.stopMove = false;
                    // In StationManage a positive pcControlSpeed moves the train toward larger x,
                    // so a positive moveSpeed drives it forward.
                    _trainMove.pcControlSpeed = moveSpeed;
                }
            };

        Collider2DEvent.Get(m_middleTrigger).Event_TriggerEnter2D +=
            (go, other) =>
            {
                if (other.tag == "Player")
                {
                    StartCoroutine("AudioPlay");
                }
            };

        Collider2DEvent.Get(m_rightTrigger).Event_TriggerEnter2D +=
            (go, other) =>
            {
                if (other.tag == "Player")
                {
                    _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
                    _trainMove.stopMove = true;
                    StartCoroutine("ChangeScene");
                }
            };
    }

    IEnumerator ChangeScene()
    {
        yield return new WaitForSeconds(3);
        FireBaseAnalytic.LogEvent(_Name);
        App.MgrLevel.Load("selecttrain", 0, LoadType.LoadingCacheStreamFadeAsync);
    }

    IEnumerator AudioPlay()
    {
        App.MgrAudio.Play("train_arrival");
        yield return new WaitForSeconds(2);
        App.MgrAudio.Play("cheers");
    }
}
