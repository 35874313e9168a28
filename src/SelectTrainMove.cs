/*
 * Moves and animates a three-part train built from rigidbodies. Start moves each body's centre of
 * mass to its marker object. FixedUpdate either drives all wheels at pcControlSpeed or, when
 * pcMove is off, locks or frees wheel rotation according to stopMove. Update scales the front
 * smoke with this object's horizontal speed every frame, and plays the back smoke the first time
 * stopMove is seen.
 */
using UnityEngine;

public class SelectTrainMove : MonoBehaviour {

	// 添加所有的可移动刚体
	public GameObject trainBodyHead;	//主体头
	public GameObject trainBodyMiddle;	//主体中间
	public GameObject trainBodyRear;	//主体尾部
	public GameObject COMofHead;		// 重心点
	public GameObject COMofMiddle;		// 重心点
	public GameObject COMofRear;		// 重心点
	public GameObject [] Wheels;		// 车轮
	public GameObject [] MinorWheels;	// 副车轮

	// 控制选择车模式下火车的启动和条件
	public bool stopMove;
	public bool pcMove;		// 正常速度移动
	public float pcControlSpeed = 2;	// pc控制速度是玩家设置的速度

	// 火车移动下的烟雾的前后烟囱
	public ParticleSystem _smoke;
	public ParticleSystem _backSmoke;
	/// <summary>
	/// Cleared after the back smoke first plays and never set again, so the brake puff happens once
	/// per component lifetime.
	/// </summary>
	bool isBrake = true;

	// Use this for initialization
	void Start () {
		// 添加火车的重心
		trainBodyHead.GetComponent<Rigidbody2D> ().centerOfMass = COMofHead.transform.localPosition ;
		trainBodyMiddle.GetComponent<Rigidbody2D> ().centerOfMass = COMofMiddle.transform.localPosition ;
		trainBodyRear.GetComponent<Rigidbody2D> ().centerOfMass = COMofRear.transform.localPosition ;
	}
	
	// Update is called once per frame
	void Update () {
		if (stopMove && isBrake){
			BrakeParticle();
			isBrake = false;
		}
		TrainParticle ();
	}

	void FixedUpdate () {
		if (pcMove) {
			PCControlMove(pcControlSpeed);
		} else {
			StopMove();
		}
	}

	// pc端控制火车的车速
	void PCControlMove (float speed)
	{
		for (int i = 0; i <= Wheels.Length-1; i++) {
			// Only x is overwritten; keeping the current y lets gravity and collisions still move
			// each wheel vertically.
			Wheels[i].GetComponent<Rigidbody2D> ().velocity = new Vector2(speed,Wheels[i].GetComponent<Rigidbody2D>().velocity.y);
		}
		for (int i = 0; i <= MinorWheels.Length-1; i++) {
			MinorWheels[i].GetComponent<Rigidbody2D> ().velocity = new Vector2(speed,MinorWheels[i].GetComponent<Rigidbody2D>().velocity.y);
		}
	}

	void StopMove ()
	{
		if(stopMove){
			for (int i = 0; i <= Wheels.Length-1; i++) {
				// fixedAngle set to true stops each wheel rotating while stopMove holds; the else
				// branch releases them again.
				Wheels[i].GetComponent<Rigidbody2D> ().fixedAngle = true;
			}
			for (int i = 0; i <= MinorWheels.Length-1; i++) {
				MinorWheels[i].GetComponent<Rigidbody2D> ().fixedAngle = true;
			}
		} else {
			for (int i = 0; i <= Wheels.Length-1; i++) {
				Wheels[i].GetComponent<Rigidbody2D> ().fixedAngle = false;
			}
			for (int i = 0; i <= MinorWheels.Length-1; i++) {
				MinorWheels[i].GetComponent<Rigidbody2D> ().fixedAngle = false;
			}
		}
	}

	//选择好车，启动火车后车的烟雾变化
	void TrainParticle ()
	{
		//粒子系统的速度和发射频率会随着车速而改变
		if(GetComponent<Rigidbody2D>().velocity.x >= 3 && GetComponent<Rigidbody2D>().velocity.x < 5){
			// Example: at x speed 4 the smoke gets speed 1.2 and rate 6; at 6 it gets 1.4,
			// lifetime 1 and rate 8; below 3, including reverse, it gets speed 0 and rate 3.
			// Lifetime is set only in the fast branch, so it stays 1 after slowing down.
			_smoke.startSpeed=1.2f;
			_smoke.emissionRate = 6f;			
		}else if(GetComponent<Rigidbody2D>().velocity.x >= 5){
			_smoke.startSpeed=1.4f;
			_smoke.startLifetime =1f;
			_smoke.emissionRate = 8f;
		} else {
			_smoke.startSpeed=0;
			_smoke.emissionRate =3f;
		}	
	}

	//火车启动前，是否要制动，让粒子系统播放下方粒子
	void BrakeParticle ()
	{
		_backSmoke.Play();
	}



}
