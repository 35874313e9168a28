using UnityEngine;

/// <summary>
/// The track switch's lever. A drag to the right turns the bar right and switches the track, a drag
/// to the left turns it back; moving it brings the pull ring in so that the train can leave.
/// </summary>
public class RockerBarSwitch : MonoBehaviour
{
    public SwitchRoadManage _switchRoadManage;
    DragPullRing _dragPullRing;
    TweenRotation _barTween;
    bool isRight = false;

    void Start()
    {
        _dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();
        _barTween = GetComponent<TweenRotation>();
    }

    /// <summary>
    /// The hint that the lever can be used now.
    /// </summary>
    public void RockerBarTweenPlay()
    {
        App.MgrTool.TweenShake(gameObject);
    }

    void OnDrag(DragGesture gesture)
    {
        if (gesture.DeltaMove.x > 0 && !isRight)
        {
            isRight = true;
            _barTween.PlayForward();
            StartCoroutine(_switchRoadManage.SomethingAfterBarRight());
            _dragPullRing.PullRingJoin();
        }
        else if (gesture.DeltaMove.x < 0 && isRight)
        {
            isRight = false;
            _barTween.PlayReverse();
            StartCoroutine(_switchRoadManage.SomethingAfterBarLeft());
            _dragPullRing.PullRingJoin();
        }
    }
}
