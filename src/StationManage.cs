/*
 * Runs one station stop for the train. When the train's box enters this trigger, FixedUpdate
 * drives the train toward a target x. It then locks control, tweens the camera to a fixed view and
 * tells the food or monster station to warm up. Update waits for the pull ring to report it was
 * left while the station works, then signals the station to finish. Finally it runs a timed
 * sequence that returns the camera and gives the player back control. isPC marks the approach
 * phase and isWork marks the working phase, and each is cleared when its phase ends.
 */
using UnityEngine;
using System.Collections;

public class StationManage : MonoBehaviour
{
    // Attach this script to a giant trigger put in the middle of the station
    // Be sure to attach TrainMove script to the empty object which will control the movement of train

    public enum StationKind
    {
        Food,
        Monster,
    }
    public StationKind _stationKind;
    public FoodStation _foodStation;
    public SmallMonsterStation _smallMonsterStation;

    DragPullRing s_dragPullRing;

    GameObject m_Camera;
    public Transform cameraTargetPosition;
    Vector3 cameraBeforePos;
    TweenPosition _cameraTween;
    FollowTarget _cameraFollow;

    TrainMove _trainMove;

    public Transform hopeTrainPosition;
    Vector3 trainPos;

    bool isPC = false;  // trainMove
    bool isWork = false;

    // Use this for initialization
    void Start()
    {
        s_dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();

        m_Camera = GameObject.FindWithTag("MainCamera");
        _cameraTween = m_Camera.GetComponent<TweenPosition>();
        _cameraFollow = m_Camera.GetComponent<FollowTarget>();
        // Only the z of this starting position is used later, to keep the camera's depth when the
        // tween start is rebuilt.
        cameraBeforePos = m_Camera.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // The tween start is refreshed every frame to the follow target plus its offset, so
        // PlayReverse returns the camera to where following would place it.
        _cameraTween.from = new Vector3(_cameraFollow.target.position.x + _cameraFollow.deviation.x, _cameraFollow.target.position.y + _cameraFollow.deviation.y, cameraBeforePos.z);

        if (s_dragPullRing.isLeave && isWork == true)
        {
            _trainMove.BackSmokePlay();

            isWork = false;

            if (_stationKind == StationKind.Food)
            {
                _foodStation.StationFinish();
            }
            else if (_stationKind == StationKind.Monster)
            {
                _smallMonsterStation.MonsterStationFinish();
            }

            StartCoroutine("StationFinishTimeOrder");
        }
    }

    IEnumerator StationFinishTimeOrder()
    {
        // Timing: the reverse tween gets 1.8 s before following resumes, and the player regains
        // the train 0.2 s after that.
        yield return new WaitForSeconds(2);
        _cameraTween.method = UITweener.Method.EaseIn;
        _cameraTween.PlayReverse();
        yield return new WaitForSeconds(1.8f);
        _cameraFollow.isFollow = true;
        yield return new WaitForSeconds(0.2f);
        TrainCanControl();

        StopCoroutine("StationTimeOrder");
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "TrainBox")
        {
            _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
            isPC = true;
            isWork = true;
            // Turning the collider off keeps a second TrainBox entry from restarting the stop.
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
    }

    void FixedUpdate()
    {
        if (isPC == true)
        {
            trainPos = _trainMove.trainBodyHead.transform.position;
            _trainMove._trainControl = TrainMove.TrainControl.PCControl;
            _trainMove.stopMove = false;
            // The stop window runs from hopeTrainPosition.x to 0.87 beyond it. With a target of
            // 10, a head at 9 drives forward at 4, at 11 drives back at -4, and at 10.5 stops.
            if (trainPos.x < hopeTrainPosition.position.x)
            {
                _trainMove.pcControlSpeed = 4f;
            }
            else if (trainPos.x > hopeTrainPosition.position.x + 0.87f)
            {
                _trainMove.pcControlSpeed = -4f;
            }
            else
            {
                TrainCannotControl();
                CameraEnter();

                if (_stationKind == StationKind.Food)
                {
                    _foodStation.StationWarmingUp();
                }
                else if (_stationKind == StationKind.Monster)
                {
                    _smallMonsterStation.MonsterStationWarmingUp();
                }

                isPC = false;
            }
        }
    }

    void TrainCannotControl()
    {
        _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
        _trainMove.stopMove = true;
    }

    void TrainCanControl()
    {
        _trainMove.stopMove = false;
        _trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
    }

    void CameraEnter()
    {
        _cameraFollow.isFollow = false;
        _cameraTween.to = cameraTargetPosition.position;
        _cameraTween.method = UITweener.Method.EaseOut;
        _cameraTween.PlayForward();
    }
}
