/*
 * Spawns balls in batches. StartClone opens the plug and trigger and calls CloneSmallBall every
 * 0.5 s, which spawns smallBallNum child balls and then cancels itself. With the default of 6, the
 * calls at 0.5 to 3.0 s spawn balls and the call at 3.5 s resets num and stops. When a
 * Player-tagged object leaves the trigger while the scene's train moves faster than 1 in x, the
 * plug and trigger close and a new batch starts 3 s later.
 */
using UnityEngine;

public class SmallBallDrop : MonoBehaviour {
	public GameObject m_Trigger;	// 触发器
	public GameObject smallBall;	// 小球复制的对象
	public Transform clonePosition;	// 复制的位置
	public int smallBallNum = 6;	// 制造小球的个数, 默认6个
	public GameObject plug ;		// 这个是小球出来的口

	private TrainMove _trainMove;	// 调用火车的移动

	int num;	// 计数

	// Use this for initialization
	void Start () {
		StartClone ();	// 开始复制小圆球

		// 当,当火车开走的时候的，重置条件
		Collider2DEvent.Get (m_Trigger).Event_TriggerExit2D += (GameObject go, Collider2D other) => {
				if (other.tag == "Player") {
				_trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
				if(_trainMove.actualVelocity.x > 1){
					plug.SetActive (false);
					m_Trigger.SetActive (false);
					Invoke ("StartClone", 3f);
				}
			}
	
		};
	}

	void StartClone ()
	{
		plug.SetActive (true);
		m_Trigger.SetActive (true);
		//间隔一段时候进行一次唤醒重复执行函数CloneSmallBall
		InvokeRepeating ("CloneSmallBall", 0.5f, 0.5f);
	}

	void CloneSmallBall ()
	{
		if (num < smallBallNum) {
			GameObject smallBallClone = Instantiate (smallBall, clonePosition.position, clonePosition.rotation);
			smallBallClone.transform.parent = gameObject.transform;		// 作为父级对象生成小球
			num ++;
		} else {
			num = 0;
			// 终止InvokeRepeating
			CancelInvoke ("CloneSmallBall");			
		}
	}



}
