/*
 * A pull ring moves between a hidden height and a default height, and the player drags it down.
 * Start wires the events. Dragging over stops the tween and both animation coroutines and turns on
 * DragObject. Dragging out tweens the ring back and plays an animation or a sound. Reaching
 * limitTrigger locks the ring and hides it 1.5 s later, and reaching topLimit only ends dragging.
 * PullRingJoin brings the ring down at most once. The pullRingJoin flag is cleared again only
 * after a full pull has hidden the ring.
 */
using UnityEngine;
using System.Collections;

public class DragPullRing : MonoBehaviour {
    public Camera m_camera;
    private bool isInto = false;
    public GameObject limitTrigger;
    public GameObject topLimit;
    public bool isLeave = false;
    private Animator anim;
    private bool pullRingJoin = false;
    public float hidePosY = 10f;
    public float defaultPosY = 4f;
    private DragObject m_Drag;

	void Start () {
        m_Drag = GetComponent<DragObject>();
        m_Drag.enabled = false;
        anim = GetComponent<Animator>();
        pullRingJoin = false;

        UIEventListener.Get(gameObject).onDragOver += delegate (GameObject go) {
            GetComponent<TweenPosition>().enabled = false;
            // Stopping by name works only because both coroutines are started by string name.
            StopCoroutine("AnimatorPlay");
            StopCoroutine("AnimatorComePlay");
            anim.enabled = false;
            m_Drag.enabled = true;
        };

        UIEventListener.Get(gameObject).onDragOut += delegate (GameObject go)
        {
            BackToDefaultPosition();
            m_Drag.enabled = false;
        };

        Collider2DEvent.Get(limitTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "PullRing") {
                m_Drag.enabled = false;
                GetComponent<BoxCollider2D>().enabled = false;
                // isLeave makes the drag-out of this same pull play train-steam instead of the
                // whistle.
                Invoke("ToHidePosition", 1.5f);
                isLeave = true;
            }
        };

        Collider2DEvent.Get(topLimit).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "PullRing")
            {
                m_Drag.enabled = false;
            }
        };
    }

    public void PullRingJoin()
    {
        if (!pullRingJoin)
        {
            HideToDefaultPosition();
            pullRingJoin = true;
        }
    }

    private void BackToDefaultPosition()
    {
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(transform.localPosition.x, defaultPosY, transform.localPosition.z));
        // With defaultPosY 4, a ring released at world y 3 or lower counts as a full pull and
        // plays the pull animation; a higher release only whistles.
        if (transform.position.y <= defaultPosY - 1f)
        {
            StartCoroutine("AnimatorPlay");
            if (!isLeave)
            {
                App.MgrAudio.MultPlay("slide-whistle-up", 0.7f, 1.4f);

            }
            else
            {
                App.MgrAudio.Play("train-steam");
            }
        }
        else
        {
            if (!isLeave)
            {
                App.MgrAudio.Play("slide-whistle-up", false, 0.5f, 2);
            }
        }
    }

    private void HideToDefaultPosition()
    {
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(transform.localPosition.x, defaultPosY, transform.localPosition.z));
        StartCoroutine("AnimatorComePlay");
        App.MgrAudio.Play("train-complete-alert");
    }

    private void ToHidePosition()
    {
        TweenPosition.Begin(gameObject, 0.5f, new Vector3(transform.localPosition.x, hidePosY, transform.localPosition.z));
        // The 0.5 s wait matches the hide tween. After it, the collider and both flags are reset,
        // so the next PullRingJoin can bring the ring down again.
        Invoke("PullRingJoinFalse", 0.5f);
    }

    private void PullRingJoinFalse()
    {
        GetComponent<BoxCollider2D>().enabled = true;
        pullRingJoin = false;
        isLeave = false;
    }

    IEnumerator AnimatorPlay()
    {
        yield return new WaitForSeconds(0.3f);
        anim.enabled = true;
        // Starts the clip from the beginning, then disables the Animator after 1.154 s to freeze
        // the last pose.
        anim.Play("PullRingAnimation", -1, 0f);
        yield return new WaitForSeconds(1.154f);
        anim.enabled = false;
    }

    IEnumerator AnimatorComePlay()
    {
        yield return new WaitForSeconds(0.5f);
        anim.enabled = true;
        // Starts the same clip at normalized time 0.1667 rather than at its beginning.
        anim.Play("PullRingAnimation", -1, 0.1667f);
        yield return new WaitForSeconds(0.9615f);
        anim.enabled = false;
    }

}
