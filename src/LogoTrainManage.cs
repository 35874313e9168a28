/*
 * Plays the logo intro. The train drives left by setting wheel velocities until any collider
 * enters stopTrigger. That starts the brake sound and sparks, then AnimationPlay: stop, coin,
 * horn, move again, and load the title scene. After 0.5 s, any key loads the title at once.
 */
using UnityEngine;
using System.Collections;

public class LogoTrainManage : MonoBehaviour
{

    /// <summary>
    /// Unset, this holds Move, the first enum member, so the train drives from the first
    /// FixedUpdate.
    /// </summary>
    private TrainState _trainState;
    public GameObject trainBodyHead;
    public GameObject trainBodyMiddle;
    public GameObject trainBodyRear;
    public GameObject COMofHead;
    public GameObject COMofMiddle;
    public GameObject COMofRear;
    public GameObject[] Wheels;
    public float speed;
    public Animator trainheadAnim;
    public Animator catchballAnim;
    public GameObject stopTrigger;
    public Animator[] brakeSpark;
    private bool canClick;

    void Start()
    {
        // Each body's centre of mass is taken from a marker object's local position.
        trainBodyHead.GetComponent<Rigidbody2D>().centerOfMass = COMofHead.transform.localPosition;
        trainBodyMiddle.GetComponent<Rigidbody2D>().centerOfMass = COMofMiddle.transform.localPosition;
        trainBodyRear.GetComponent<Rigidbody2D>().centerOfMass = COMofRear.transform.localPosition;
        trainheadAnim.enabled = false;
        catchballAnim.enabled = false;
        App.MgrAudio.Play("train_come");
        Collider2DEvent.Get(stopTrigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other)
        {
            if (other != null)
            {
                App.MgrAudio.Play("brake-squeel");
                // Deactivating the trigger makes this sequence run once.
                stopTrigger.SetActive(false);
                StartCoroutine("AnimationPlay");
                // brakeSpark needs at least three entries.
                brakeSpark[0].Play("BigBrake Animation", -1, 0f);
                brakeSpark[1].Play("SmallBrake Animation", -1, 0f);
                brakeSpark[2].Play("SmallBrake Animation", -1, 0f);
            }
        };

		
		App.MgrTool.YieldMethod (0.5f,()=>
			{
				canClick = true;
			});
    }

	/// <summary>
	/// Input.anyKeyDown is polled in OnGUI, so the load may be requested on more than one OnGUI
	/// pass of that frame.
	/// </summary>
	void OnGUI()
	{
		if(!canClick)
			return;
		
		if(Input.anyKeyDown)
		{
			App.MgrLevel.Load("title", 0f, LoadType.StreamFadeAsync);
			StopCoroutine("AnimationPlay");
		}
	}

    void FixedUpdate()
    {
        switch (_trainState)
        {
            case TrainState.Move:
                PCControlMove(speed);
                break;

            case TrainState.Stop:
                // Stop only freezes wheel rotation; wheel velocities are not changed here.
                StopMove();
                break;
        }
    }

    enum TrainState
    {
        Move,
        Stop
    }

    private void PCControlMove(float speed)
    {
        for (int i = 0; i < Wheels.Length; i++)
        {
            Wheels[i].GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, Wheels[i].GetComponent<Rigidbody2D>().velocity.y);
        }
    }

    private void StopMove()
    {
        for (int i = 0; i <= Wheels.Length - 1; i++)
        {
            Wheels[i].GetComponent<Rigidbody2D>().freezeRotation = true;
        }
    }

    /// <summary>
    /// From the trigger: stop at 0.6 s, coin at 1.6 s, horn at 2.2 s, move at 3.2 s, sounds stopped
    /// and title loaded at 6.2 s.
    /// </summary>
    IEnumerator AnimationPlay()
    {
        yield return new WaitForSeconds(0.6f);
        _trainState = TrainState.Stop;
        yield return new WaitForSeconds(1f);
        App.MgrAudio.Play("train_get-coin");
        catchballAnim.enabled = true;
        yield return new WaitForSeconds(0.6f);
        App.MgrAudio.Play("cartoon_train-horn");
        trainheadAnim.enabled = true;
        yield return new WaitForSeconds(1f);
        _trainState = TrainState.Move;
        App.MgrAudio.Play("train_come");
        App.MgrAudio.Play("cartoon_train-loop", true);
        yield return new WaitForSeconds(3f);
        App.MgrAudio.Stop("train_come");
        App.MgrAudio.Stop("cartoon_train-loop");
        App.MgrLevel.Load("title", 0f, LoadType.StreamFadeAsync);
    }
}
