/*
 * Runs a track switch stop. When the player touches the left trigger, the traffic light turns red,
 * the bleeps loop stops and this object's collider is armed. Reaching that collider stops the
 * train, and a second later the camera tweens to a fixed view and the rocker bar becomes
 * draggable. When the pull ring reports it was left while working, the bar is disabled and
 * TimeOrder returns the camera, clears the light, plays bleeps for 3.5 s and restores player
 * control. SomethingAfterBarRight and SomethingAfterBarLeft switch the target terrain between
 * trigger and solid colliders and swap sorting orders.
 */
using UnityEngine;
using System.Collections;
using System;

public class SwitchRoadManage : MonoBehaviour
{
    public GameObject m_LeftTrigger;      // 左侧开关

    TrainMove _trainMove;
    DragPullRing _dragPullRing;

    public Animator trafficLightAnim;

    public GameObject m_RockerBar;
    RockerBarSwitch _rockerBarSwitch;

    GameObject m_Camera;
    public Vector3 cameraTargetPosition;
    Vector3 cameraBeforePos;
    TweenPosition _cameraTween;
    FollowTarget _cameraFollow;

    public GameObject[] targetTerrain;

    [NonSerialized]
    public bool isWork = false;     // 人物有没有踩到左侧开关

    // Use this for initialization
    void Start()
    {
        _dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();

        m_Camera = GameObject.FindWithTag("MainCamera");
        _cameraTween = m_Camera.GetComponent<TweenPosition>();
        _cameraFollow = m_Camera.GetComponent<FollowTarget>();

        // The bar starts neither clickable nor draggable; RockerBarCan enables both only after the
        // camera has arrived.
        m_RockerBar.GetComponent<BoxCollider2D>().enabled = false;
        m_RockerBar.GetComponent<DragRecognizer>().enabled = false;
        _rockerBarSwitch = m_RockerBar.GetComponent<RockerBarSwitch>();
        cameraBeforePos = m_Camera.transform.position;

        Collider2DEvent.Get(m_LeftTrigger).Event_TriggerEnter2D +=
            (go, other) =>
            {
                if (other.tag == "Player")
                {
                    // isWork is set only after this assignment, which keeps Update from using
                    // _trainMove before it exists.
                    _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();

                    StartWork();
                }
            };
    }

    void Update()
    {
        if (_dragPullRing.isLeave && isWork == true)
        {
            _trainMove.BackSmokePlay();
            RockerBarCannot();

            StartCoroutine("TimeOrder");

            isWork = false;
        }
    }

    // 第一次触发的时候会调用
    void StartWork()
    {
        this.gameObject.GetComponent<Collider2D>().enabled = true;
        trafficLightAnim.SetBool("isRed", true);
        App.MgrAudio.Stop("bleeps_loop");
        isWork = true;
    }

    // 人物找到平台准备拉动杆子的时候执行
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Player")
        {
            // Disabling the collider makes the arrival handling run once for each StartWork.
            this.gameObject.GetComponent<Collider2D>().enabled = false;
            TrainCannotControl();
            Invoke("CameraEnter", 1);
        }
    }

    IEnumerator TimeOrder()
    {
        yield return new WaitForSeconds(2);
        CameraExit();
        yield return new WaitForSeconds(1.8f);
        _cameraFollow.isFollow = true;
        trafficLightAnim.SetBool("isRed", false);
        // The bleeps start 1.8 s into the camera return and stop 3.5 s later (0.5 + 3).
        App.MgrAudio.Play("bleeps_loop", true, 1, 1);
        yield return new WaitForSeconds(0.5f);
        TrainCanControl();

        yield return new WaitForSeconds(3);
        App.MgrAudio.Stop("bleeps_loop");
        StopCoroutine("TimeOrder");
    }

    void CameraEnter()
    {
        _cameraFollow.isFollow = false;
        // Starting from the follow target plus offset, with the original z, keeps the camera from
        // jumping when following is switched off.
        _cameraTween.from = new Vector3(_cameraFollow.target.position.x + _cameraFollow.deviation.x, _cameraFollow.target.position.y + _cameraFollow.deviation.y, cameraBeforePos.z);
        _cameraTween.to = cameraTargetPosition;
        _cameraTween.method = UITweener.Method.EaseOut;
        _cameraTween.PlayForward();

        StartCoroutine("RockerBarCan");
    }

    void CameraExit()
    {
        _cameraTween.method = UITweener.Method.EaseIn;
        _cameraTween.PlayReverse();
    }

    IEnumerator RockerBarCan()
    {
        // The 1.8 s lets the camera tween arrive before the bar animates. Input is enabled 0.5 s
        // later, so the bar cannot be dragged during its animation.
        yield return new WaitForSeconds(1.8f);
        _rockerBarSwitch.RockerBarTweenPlay();
        yield return new WaitForSeconds(0.5f);
        m_RockerBar.GetComponent<DragRecognizer>().enabled = true;
        m_RockerBar.GetComponent<BoxCollider2D>().enabled = true;
    }

    void RockerBarCannot()
    {
        m_RockerBar.GetComponent<BoxCollider2D>().enabled = false;
        m_RockerBar.GetComponent<DragRecognizer>().enabled = false;
    }

    void TrainCanControl()
    {
        _trainMove.stopMove = false;
        _trainMove._trainControl = TrainMove.TrainControl.PlayerControl;
    }

    void TrainCannotControl()
    {
        _trainMove.stopMove = true;
        _trainMove._trainControl = TrainMove.TrainControl.NobodyControl;
    }

    /// <summary>
    /// Sorting orders for the red bar and its dock. The Up values apply after
    /// SomethingAfterBarRight and the Down values after SomethingAfterBarLeft.
    /// </summary>
    [Serializable]
    public class SpriteOrdeManage
    {
        public SpriteRenderer redBarSprite;
        public int barUpOrde;
        public int barDownOrde;
        public SpriteRenderer rockerBarDockSprite;
        public int dockUpOrde;
        public int dockDownOrde;
    }
    public SpriteOrdeManage _spriteOrdeManage = new SpriteOrdeManage();

    public IEnumerator SomethingAfterBarRight()
    {
        yield return new WaitForSeconds(0.1f);

        // Turning the terrain colliders into triggers lets bodies pass through that terrain;
        // SomethingAfterBarLeft makes them solid again.
        for (int i = 0; i < targetTerrain.Length; i++)
        {
            targetTerrain[i].GetComponent<PolygonCollider2D>().isTrigger = true;
        }

        _spriteOrdeManage.redBarSprite.sortingOrder = _spriteOrdeManage.barUpOrde;
        _spriteOrdeManage.rockerBarDockSprite.sortingOrder = _spriteOrdeManage.dockUpOrde;
    }

    public IEnumerator SomethingAfterBarLeft()
    {
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < targetTerrain.Length; i++)
        {
            targetTerrain[i].GetComponent<PolygonCollider2D>().isTrigger = false;
        }

        _spriteOrdeManage.redBarSprite.sortingOrder = _spriteOrdeManage.barDownOrde;
        _spriteOrdeManage.rockerBarDockSprite.sortingOrder = _spriteOrdeManage.dockDownOrde;
    }
}
