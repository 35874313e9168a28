using UnityEngine;

/// <summary>
/// Drives the level's train, on the model of SelectTrainMove. PCControl drives the wheels at
/// pcControlSpeed; PlayerControl drives them from the player's input, forward up to frontMaxSpeed
/// and backward up to backMaxSpeed; NobodyControl leaves them alone.
/// </summary>
public class TrainMove : MonoBehaviour {

	public enum TrainControl
	{
		PlayerControl,
		PCControl,
		NobodyControl,
	}

	// 添加所有的可移动刚体
	public GameObject trainBodyHead;	//主体头
	public GameObject trainBodyMiddle;	//主体中间
	public GameObject trainBodyRear;	//主体尾部
	public GameObject COMofHead;		// 重心点
	public GameObject COMofMiddle;		// 重心点
	public GameObject COMofRear;		// 重心点
	public GameObject [] Wheels;		// 车轮

	public TrainControl _trainControl = TrainControl.PlayerControl;
	public bool stopMove;
	public float pcControlSpeed = 2;
	public float frontMaxSpeed = 8;
	public float backMaxSpeed = 4;

	// 火车移动下的烟雾的前后烟囱
	public ParticleSystem _smoke;
	public ParticleSystem _backSmoke;

	// The train moves with its head body.
	public Vector2 actualVelocity {
		get { return trainBodyHead.GetComponent<Rigidbody2D> ().velocity; }
	}

	void Start () {
		// 添加火车的重心
		trainBodyHead.GetComponent<Rigidbody2D> ().centerOfMass = COMofHead.transform.localPosition ;
		trainBodyMiddle.GetComponent<Rigidbody2D> ().centerOfMass = COMofMiddle.transform.localPosition ;
		trainBodyRear.GetComponent<Rigidbody2D> ().centerOfMass = COMofRear.transform.localPosition ;
	}

	void Update () {
		TrainParticle ();
	}

	void FixedUpdate () {
		if (_trainControl == TrainControl.PCControl) {
			WheelsMove (pcControlSpeed);
		} else if (_trainControl == TrainControl.PlayerControl) {
			float input = Input.GetAxis ("Horizontal");
			WheelsMove (input > 0 ? input * frontMaxSpeed : input * backMaxSpeed);
		}
		// Locking wheel rotation holds the stopped train; it is released again before moving.
		for (int i = 0; i < Wheels.Length; i++) {
			Wheels[i].GetComponent<Rigidbody2D> ().fixedAngle = stopMove;
		}
	}

	void WheelsMove (float speed)
	{
		for (int i = 0; i < Wheels.Length; i++) {
			Wheels[i].GetComponent<Rigidbody2D> ().velocity = new Vector2(speed, Wheels[i].GetComponent<Rigidbody2D>().velocity.y);
		}
	}

	public void TrainAddRelativeForce (Vector2 force, float times)
	{
		trainBodyHead.GetComponent<Rigidbody2D> ().AddRelativeForce (force * times);
	}

	public void BackSmokePlay ()
	{
		_backSmoke.Play ();
	}

	// 粒子系统的速度和发射频率会随着车速而改变
	void TrainParticle ()
	{
		if (actualVelocity.x >= 3 && actualVelocity.x < 5) {
			_smoke.startSpeed = 1.2f;
			_smoke.emissionRate = 6f;
		} else if (actualVelocity.x >= 5) {
			_smoke.startSpeed = 1.4f;
			_smoke.startLifetime = 1f;
			_smoke.emissionRate = 8f;
		} else {
			_smoke.startSpeed = 0;
			_smoke.emissionRate = 3f;
		}
	}
}
