/*
 * Runs a train selection screen. A random background loop starts, and tapping a train shakes it,
 * plays a click, saves its name in PlayerPrefs under TrainName, plays its particle effect and
 * loads the selectmap scene. The blue train's handler skips the unlock check. The other three
 * first go through App.MgrUnlock.CheckUnlock, passing a callback that calls TrainLock(false), and
 * they stop before saving anything when the check returns false. TrainLock greys or restores the
 * three lockable trains, the train sprites and the particles, and toggles the lock markers.
 */
using UnityEngine;

// 火车
public class SelectTrain : MonoBehaviour {
	public GameObject blueTrain;
	public GameObject redTrain;
	public GameObject orangeTrain;
	public GameObject greenTrain;
	public GameObject []train;
	public ParticleSystem []_particle;
	public GameObject []m_Lock;

	// Use this for initialization
	void Start () {
        // The int overload of Random.Range excludes the upper bound, so the loop chosen is
        // sohappy_loop1, 2 or 3.
        int musicNumber = Random.Range(1, 4);
        App.MgrAudio.Play("sohappy_loop" + musicNumber, true, 1f, 1f);
		UIEventListener.Get(blueTrain).onClick += (GameObject go) => {
			App.MgrTool.TweenShake (blueTrain ,0);
			App.MgrAudio.Play("cartoon-click-button", false, 1f, 1f);
			PlayerPrefs.SetString("TrainName","bluetrain");
			// Particle index 0 belongs to the blue train, which is why TrainLock's particle loops
			// start at index 1 and leave it untouched.
			_particle[0].Play();
			ColliderFlase ();

		};
		UIEventListener.Get(redTrain).onClick += (GameObject go) => {
			App.MgrTool.TweenShake (redTrain,0);
			App.MgrAudio.Play("cartoon-click-button", false, 1f, 1f);
			if(!App.MgrUnlock.CheckUnlock(()=>{TrainLock(false);},null)) return;
			PlayerPrefs.SetString("TrainName","redtrain");
			_particle[1].Play();
			
			ColliderFlase ();
		};
		UIEventListener.Get (orangeTrain).onClick += (GameObject go) => {
			App.MgrTool.TweenShake (orangeTrain,0);
			App.MgrAudio.Play("cartoon-click-button", false, 1f, 1f);
			if(!App.MgrUnlock.CheckUnlock(()=>{TrainLock(false);},null)) return;
			PlayerPrefs.SetString("TrainName","orangetrain");
			_particle[2].Play();
			
			ColliderFlase ();
		};
		UIEventListener.Get (greenTrain).onClick += (GameObject go) => {
			App.MgrTool.TweenShake (greenTrain,0);
			App.MgrAudio.Play("cartoon-click-button", false, 1f, 1f);
			if(!App.MgrUnlock.CheckUnlock(()=>{TrainLock(false);},null)) return;
			PlayerPrefs.SetString("TrainName","greentrain");
			_particle[3].Play();
			
			ColliderFlase ();
		};
	}

	/// <summary>
	/// Called after any successful pick; turning off all four colliders keeps a second tap from
	/// overwriting TrainName or starting another load.
	/// </summary>
	void ColliderFlase (){
		App.MgrAudio.Play("train-locomotive", false, 1f, 1f);
		App.MgrLevel.Load("selectmap",2f, LoadType.LoadingCacheStreamFadeAsync);
		blueTrain.GetComponent<Collider2D> ().enabled = false;
		redTrain.GetComponent<Collider2D> ().enabled = false;	
		orangeTrain.GetComponent<Collider2D> ().enabled = false;
		greenTrain.GetComponent<Collider2D> ().enabled = false;
	}
	/// <summary>
	/// 锁列车
	/// </summary>
	/// <param name="trainLock">If set to <c>true</c> train lock.</param>
    public void TrainLock (bool trainLock)
	{
        Color colorLock = new Color(0.5f, 0.5f, 0.5f, 1);
        Color color = new Color(1, 1, 1, 1);
		if(trainLock){
			redTrain.GetComponent<SpriteRenderer>().color = colorLock;
			orangeTrain.GetComponent<SpriteRenderer>().color = colorLock;
			greenTrain.GetComponent<SpriteRenderer>().color = colorLock;
			// When locking, only train[0] plays its position tween, and the grey loop starts at 1,
			// so train[0] keeps its colour.
			train [0].GetComponent<TweenPosition> ().PlayForward();
			for (int i = 1; i < train.Length; i++) {
                train [i].GetComponent<SpriteRenderer> ().color = colorLock;
			}
			for (int j = 1; j < _particle.Length; j++) {
				_particle[j].startColor = colorLock;
			}
			for (int k = 0; k < m_Lock.Length; k++) {
				m_Lock[k].SetActive(true);
			}
		}else{
			redTrain.GetComponent<SpriteRenderer>().color = color;
			orangeTrain.GetComponent<SpriteRenderer>().color = color;
			greenTrain.GetComponent<SpriteRenderer>().color = color;
			// On unlock every train, including train[0], turns white and plays its tween forward.
			for (int i = 0; i < train.Length; i++) {
                train [i].GetComponent<SpriteRenderer> ().color = color;
			train [i].GetComponent<TweenPosition> ().PlayForward ();
				
			}
			for (int j = 1; j < _particle.Length; j++) {
				_particle[j].startColor = color;
			}
			for (int k = 0; k < m_Lock.Length; k++) {
				m_Lock[k].SetActive(false);
			}
		}
	}
}
