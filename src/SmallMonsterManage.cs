/*
 * Controls one small monster that can sit on a station, be tapped or dragged onto a train slot,
 * ride the train, hide or be dropped. The first tap asks the station for a slot and jumps there. A
 * hold longer than 0.18 s instead scales the monster up, and on release JudgePosition picks a slot
 * from its x position or lets it fall under gravity. MonsterToTrainMove runs the jump and parents
 * the monster to the chosen Transform. ComeUp and ComeDown show or hide a monster on the train;
 * ComeDown also needs a trigger contact with another monster under the same parent.
 */
using UnityEngine;
using System.Collections;

public class SmallMonsterManage : MonoBehaviour {
	public MonsterPosition _mosterPosition;		// 小精灵的位置属性
	public enum MonsterPosition{
		OnStation,
		Discard,
		OnFinger,
		Jump,
		OnTrain,
		Hide,
	}
	public SmallMonsterStation _smallMonsterStation;
	DragPullRing _dragPullRing;
	Animator anim;
	GameObject monster;
	/// <summary>
	/// Base sorting order read at Start; the jump draws the monster at base + 10 in flight, base +
	/// 1 while settling, then back at base.
	/// </summary>
	int monsterOrde;
	public GameObject monsterPicture;
	bool mypress;
	/// <summary>
	/// Set true only in Start. The first tap or the first long hold clears it for good; after that
	/// a hold scales up at once and every release goes through JudgePosition.
	/// </summary>
	bool canClick;				// 控制连续点击
	bool canPress;				// 控制按下
	float pressTime;			// 摁住的时间
	GameObject cameraGameObject;

	float[] dis;				// 与各个平台的距离计算器
	Transform targetTransform;	// 得到的目标Transform

	bool isCollider;			// 判断是否发生碰撞

	// Use this for initialization
	void Start () {
		anim = monsterPicture.GetComponent <Animator>();
		monster = gameObject;	// 把挂在的对象物体赋值给monster
		monsterOrde = monsterPicture.GetComponent<SpriteRenderer> ().sortingOrder;
		canClick = true;	// 让动作可以进行连续触发
		canPress = true;
		// Station monsters start without a collider; Update turns it on 2 s after the station
		// raises monsterCan.
		if (_mosterPosition == MonsterPosition.OnStation) {
			monster.GetComponent<Collider2D> ().enabled = false;
		}
		_dragPullRing = GameObject.FindWithTag ("PullRing").GetComponent<DragPullRing> () ;
		MonsterEvent ();	// 怪物添加事件
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.localRotation = Quaternion.identity;

		// 怪物在站台上的判断条件
		if (_mosterPosition == MonsterPosition.OnStation) {
			if (_smallMonsterStation.monsterCan) {
				anim.SetBool ("isHappy", true);
				// Started every frame while monsterCan stays true, and the flag clears only when a
				// coroutine finishes, so several may run and each re-enables the collider.
				StartCoroutine ("SmallMonsterColliderTrue");
			}
			if (_smallMonsterStation.monsterCannot) {
				anim.SetBool ("isHappy", false);
				monster.GetComponent<Collider2D> ().enabled = false;
				StartCoroutine ("SmallMonsterStationMonsterCannotFalse");
			}
		}
		MonsterPress ();
	}

	IEnumerator SmallMonsterColliderTrue ()
	{
		yield return new WaitForSeconds(2f);
		monster.GetComponent<Collider2D> ().enabled = true;
		_smallMonsterStation.monsterCan = false;
	}

	IEnumerator SmallMonsterStationMonsterCannotFalse ()
	{
		yield return new WaitForSeconds(1.0f);
		_smallMonsterStation.monsterCannot = false;
	}


	public void ComeUp ()
	{
		// Only a hidden monster comes back up. isCollider is reset either way, so ComeDown waits
		// for a fresh monster contact.
		if (_mosterPosition == MonsterPosition.Hide) {
			StartCoroutine ("MonsterComeUp");
		}
		isCollider = false;
	}

	public void ComeDown (){
		if (_mosterPosition == MonsterPosition.OnTrain && isCollider) {
			isCollider = false;
			MonsterComeDown ();
		}
	}

	IEnumerator MonsterComeUp ()
	{
		
		_mosterPosition = MonsterPosition.OnTrain;
		monster.GetComponent<Collider2D> ().enabled = true;	// 碰撞器开启
		yield return new WaitForSeconds (0.35f);
		TweenPosition.Begin (monster, 0.2f, new Vector3(0,0,0));
		TweenScale.Begin (monster, 0.2f, new Vector3(1.05f, 1.05f, 1.05f));
		yield return new WaitForSeconds (0.25f);
		canPress = true;
		monster.GetComponent<UIDragObject> ().enabled = true;	// 拖拽开启
	}

	void MonsterComeDown ()
	{
		// Stopping by name works because MonsterComeUp is started by name; a pending come-up would
		// otherwise re-enable the collider and drag after hiding.
		StopCoroutine ("MonsterComeUp");
		_mosterPosition = MonsterPosition.Hide;
		monster.GetComponent<Collider2D> ().enabled = false;	// 碰撞器关闭
		TweenPosition.Begin (monster, 0.2f, new Vector3(0,-1.2f,0));
		TweenScale.Begin (monster, 0.2f, new Vector3(0.8f, 0.8f, 1f));
		canPress = false;
		monster.GetComponent<UIDragObject> ().enabled = false;	// 拖拽关闭


	}

	void MonsterPress ()
	{
		if (mypress && canClick) {
			// Example: at 60 frames per second each frame adds about 0.0167, so the hold passes
			// 0.18 on the 11th frame. Random.Range(1, 6) picks touch sounds 1 to 5.
			pressTime += Time.deltaTime;
			if(pressTime > 0.18f){
				TweenScale.Begin (monster, 0.02f, new Vector3(1.3f, 1.3f, 1f));
				anim.SetBool ("onPress",true);
				monsterPicture.GetComponent<SpriteRenderer> ().sortingOrder = 100;
				canClick = false;
				int mytouch = Random.Range (1, 6);
                App.MgrAudio.MultPlay("monster_touch_" + mytouch, 1f, 1f);
			}
		} 
		else if (mypress && !canClick) {
			TweenScale.Begin (monster, 0.02f, new Vector3(1.3f, 1.3f, 1f));
			anim.SetBool ("onPress", true);
			monsterPicture.GetComponent<SpriteRenderer> ().sortingOrder = 100;

		}
	}

	//监听怪物的点击
	void MonsterEvent ()
	{
		//按下,手放在小精灵上的时候进行的操作
		UIEventListener.Get (gameObject).onPress += (GameObject go, bool isDown) => {
			// 按下
			if (isDown){
				// 添加这个条件，防止在播放软化动画的时候按住，动画还在进行 
				if(canPress){
					mypress = true;
					if(_mosterPosition == MonsterPosition.OnStation){
						_dragPullRing.PullRingJoin ();
					}
					anim.SetBool("isDiscard",false);
					_mosterPosition = MonsterPosition.OnFinger;
					monster.transform.parent = null;
					// Removing the Rigidbody2D stops physics from moving the monster while it is
					// dragged; it is added back as kinematic on release.
					if(monster.GetComponent<Rigidbody2D>() != null){
						Destroy(monster.GetComponent<Rigidbody2D>());
					}
				}

				if(!canClick){
					int mytouch = Random.Range(1, 6);
                    App.MgrAudio.MultPlay("monster_touch_" + mytouch, 1f, 1f);
				}
				isCollider = false;
			}
			else {
				mypress = false;
				pressTime = 0;
					// 添加rigidbody2D组件
					if(monster.GetComponent<Rigidbody2D>() == null){
						// Kinematic with zero gravity keeps the monster in place while its
						// collider still has a body, so trigger contacts with other monsters are
						// reported.
						monster.AddComponent<Rigidbody2D>();
						monster.GetComponent<Rigidbody2D>().isKinematic = true;
						monster.GetComponent<Rigidbody2D>().gravityScale = 0;
					}
					// 如果按下，已经被点击过的话，就要进行判断
					if(!canClick)
						JudgePosition();
			}
		};

		// 按下之后再释放,轻点小精灵的时候进行的操作
		UIEventListener.Get (gameObject).onClick += (GameObject go) => {
			// onClick follows the release. A hold longer than 0.18 s has already cleared canClick
			// in MonsterPress, so a drag never also triggers this jump.
			if (canClick) {
				_smallMonsterStation.SelectTransform ();	// 调用代码块
				MonsterJump ();
				canClick = false;
			}
		};
	}
	/// <summary>
	/// 小精灵通过点击进行跳动
	/// </summary>
	void MonsterJump ()
	{
		targetTransform = _smallMonsterStation.assignTransform;
		_mosterPosition = MonsterPosition.Jump;		// 设置属性
		StartCoroutine ("MonsterToTrainMove");
		anim.SetBool ("isHappy", false);
	}

	/// <summary>
	/// 小精灵进行拖拽，判定小精灵跳动放下的位置
	/// </summary>
	void JudgePosition ()
	{
		// 条件是处在手上，并且小精灵没有父物体
		if (_mosterPosition == MonsterPosition.OnFinger && monster.transform.parent == null ) {
			//只有当小精灵处在舞台的左右上下的区域的时候才有跳上去的动作
			if (monster.transform.position.y < _smallMonsterStation.monsterTransform [0].position.y + 4
				&& monster.transform.position.y > _smallMonsterStation.monsterTransform [0].position.y - 2
				&& monster.transform.position.x < _smallMonsterStation.monsterTransform [0].position.x + 0.9f
				&& monster.transform.position.x > _smallMonsterStation.monsterTransform [5].position.x - 0.9f) {

				//判断小精灵处于那个区域才能跳上去
				for (int i = 0; i < _smallMonsterStation.monsterTransform.Length; i++) {
					// Each slot claims x within 0.9 of its own x, and on overlap the later index
					// wins. If none matches, targetTransform keeps whatever it held before.
					if (monster.transform.position.x <= _smallMonsterStation.monsterTransform [i].position.x + 0.9f
						&& monster.transform.position.x > _smallMonsterStation.monsterTransform [i].position.x - 0.9f) {
						targetTransform = _smallMonsterStation.monsterTransform [i];
					}
					//这个判断式，程序精灵有两段的有效范围，领传过去的是第三个或者第四个transform
					if (monster.transform.position.x <= _smallMonsterStation.monsterTransform [2].position.x - 0.9f
						&& monster.transform.position.x > _smallMonsterStation.monsterTransform [3].position.x + 0.9f) {
						//能进行判断式，就是两者中的一个有效的判断，下面的判断是：当大于中间的值的话，就传过第三个，反之就传过第四个
						if (monster.transform.position.x >= (_smallMonsterStation.monsterTransform [2].position.x + _smallMonsterStation.monsterTransform [3].position.x) * 0.5f) {
							// Covers the gap between slot 3's x + 0.9 and slot 2's x - 0.9. With
							// slot 2 at x 1 and slot 3 at x -1 the gap runs from -0.1 to 0.1 with
							// midpoint 0, so x 0.05 goes to slot 2 and -0.05 to slot 3.
							targetTransform = _smallMonsterStation.monsterTransform [2];
						} else {
							targetTransform = _smallMonsterStation.monsterTransform [3];
						}
					}
				}
				StartCoroutine ("MonsterToTrainMove");
				_mosterPosition = MonsterPosition.Jump;		// 设置属性
			} else {
				// Reached when the monster lies outside the box from slot 0's y - 2 to y + 4 and
				// from slot 5's x - 0.9 to slot 0's x + 0.9; the box needs at least six station
				// transforms.
				_mosterPosition = MonsterPosition.Discard;	// 设置属性
				anim.SetBool("isDiscard",true);
				DiscardMonster ();
			}
		}
	}

	/// <summary>
	/// 寻找到目标位置后的操作 - 小精灵跳动上去
	/// </summary>
	/// <returns>The to train move.</returns>
	IEnumerator MonsterToTrainMove ()
	{
		monster.GetComponent<Collider2D> ().enabled = false;	// 碰撞器关闭
		monster.GetComponent<UIDragObject> ().enabled = false;	// 拖拽关闭
		canClick = false;
		canPress = false;
		anim.SetBool ("isJump", true);
		anim.SetBool ("onPress", false);
		yield return new WaitForSeconds (0.3f);

        monster.transform.parent = targetTransform;

		// The picture rises 3 and falls 2.7 over 0.7 s, ending 0.3 high; the SpringPosition below
		// settles it back to its local origin.
		iTween.MoveBy (monsterPicture, iTween.Hash ("y", 3.0f , "time", 0.35f,"easeType", iTween.EaseType.easeOutQuad));
		iTween.MoveBy (monsterPicture, iTween.Hash ("y", -2.7f, "time", 0.35f,"delay",0.35f, "easeType", iTween.EaseType.easeInCubic));
		TweenPosition.Begin (monster, 0.7f, new Vector3(0,1.8f,0));
		TweenScale.Begin (monster, 0.7f, new Vector3(1.05f, 1.05f, 1.05f));
		// 添加小精灵在跳起时候的排序
		monsterPicture.GetComponent<SpriteRenderer> ().sortingOrder = monsterOrde + 10;
		// 小精灵上车的音效
		int randNum = Random.Range(1,3);
        App.MgrAudio.MultPlay("jump_tocar_" + randNum, 0.8f, 1f);

		yield return new WaitForSeconds (0.7f);
		// 只有动画结束后，小精灵的排序才会改变
		monsterPicture.GetComponent<SpriteRenderer> ().sortingOrder = monsterOrde + 1;
		monster.GetComponent<Collider2D> ().enabled = true;	// 碰撞器开启
		anim.SetBool ("isJump", false);
		TweenPosition.Begin (monster, 0.25f, new Vector3(0,0,0));
		// The state becomes OnTrain only after this wait, so ComeDown cannot hide a monster that
		// is still mid-jump.
		yield return new WaitForSeconds (0.25f);

		// 制作从上掉下来的感觉，先跳起，然后patten跳动一下
		_mosterPosition = MonsterPosition.OnTrain;
		SpringPosition.Begin (monsterPicture,new Vector3(0,0,0),15);	// 动画效果
		yield return new WaitForSeconds (0.2f);
		monsterPicture.GetComponent<SpriteRenderer> ().sortingOrder = monsterOrde;
		monster.GetComponent<UIDragObject> ().enabled = true;	// 拖拽开启
		canPress = true;

		StopCoroutine ("MonsterToTrainMove");
	}

	/// <summary>
	/// 当防止小精灵的地方离小精灵的放置地太远的时候，小精灵就会脱离拖拽，进入重力状态
	/// </summary>
	void DiscardMonster ()
	{
		// 当小精灵添加刚体为空的话，添加一个,反之就进入重力状态
		if (monster.GetComponent<Rigidbody2D> () == null) {
			monster.AddComponent<Rigidbody2D> ();
		} else {
			// A freshly added Rigidbody2D is already dynamic with gravity 1, so only an existing
			// kinematic body needs switching.
			monster.GetComponent<Rigidbody2D> ().gravityScale = 1;
			monster.GetComponent<Rigidbody2D> ().isKinematic = false;
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		// Only a monster under the same parent Transform, which is the same slot after a jump,
		// counts as a contact for ComeDown.
		if(col.tag == "Monster" && col.transform.parent == monster.transform.parent){
			isCollider = true;
			if(_mosterPosition == MonsterPosition.OnTrain){
				// 精灵之间碰撞的震惊效果
				int randNum = Random.Range(1,8);
				App.MgrAudio.Play("monster_oh_" + randNum, false, 1f, 1f);
			}
		}
		if(col.tag == "Ball"){
			// 小精灵击中彩色气泡的震惊
			int randNum = Random.Range(1,8);
			// Random.Range(1, 8) picks one of monster_oh_1 to 7; JumpAnimationFalse clears the
			// jump pose after 1 s.
			anim.SetBool("isJump",true);
			App.MgrAudio.Play("monster_oh_" + randNum, false, 1f, 1f);
			Invoke("JumpAnimationFalse",1);
		}
	}

	void JumpAnimationFalse (){
		anim.SetBool ("isJump", false);
	}

}
