/*
 * Runs a station whose left and right buttons each spawn one food prefab. StationWarmingUp must
 * come first. It finds the parent transforms, opens the exits after 2 s, and after 3 s enables the
 * buttons and adds Rigidbody2D to all Food. StationFinish disables the buttons, closes the exits,
 * and removes those bodies after 4 s. A click spawns one item, limited by the Update timers, and
 * holding a button spawns repeatedly. Spawned items are named with a counter that cycles from 1 to
 * foodMaxNum. Pressing a button also calls PullRingJoin.
 */
using UnityEngine;

public class FoodStation : MonoBehaviour {

    private DragPullRing _dragPullRing;
    public GameObject leftButton;
    public GameObject rightButton;
    public string leftButtonAudio;
    public string rightButtonAudio;
    private Animator leftButtonAnim;
    private Animator rightButtonAnim;
    public int foodMaxNum = 5;
    public GameObject Food_1;
    public GameObject Food_2;
    public Transform foodSpawn_1;
    public Transform foodSpawn_2;
    private int foodNum_1 = 0;
    private int foodNum_2 = 0;
    public float foodGapTime = 1f;
    /// <summary>
    /// Seconds since the last click-spawn. Update stops adding once the value reaches foodGapTime,
    /// so it stays near that cap.
    /// </summary>
    private float leftFoodTime;
    private float rightFoodTime;
    public StationType _stationType = StationType.MealStation;
    private Transform foodTransform_1;
    private Transform foodTransform_2;
    private GameObject[] allFood;
    public BodyRotation[] _mealExit;
    public BodyMove[] _candyExit;
    public GameObject[] exitCollider;

    private void Start()
    {
		// The exit colliders start inactive and only become active in FoodExitBarOpen.
		for(int i = 0 ; i < exitCollider.Length ; i++)
		{
			exitCollider[i].SetActive (false);
		}

        _dragPullRing = GameObject.FindWithTag("PullRing").GetComponent<DragPullRing>();
        leftButton.GetComponent<CircleCollider2D>().enabled = false;
        rightButton.GetComponent<CircleCollider2D>().enabled = false;
        leftButtonAnim = leftButton.GetComponent<Animator>();
        rightButtonAnim = rightButton.GetComponent<Animator>();
        leftButtonAnim.enabled = false;
        rightButtonAnim.enabled = false;
        FoodExitBarClose();
    }

    void Update()
    {
        if (leftFoodTime < foodGapTime)
        {
            leftFoodTime += Time.deltaTime;
        }
        if (rightFoodTime < foodGapTime)
        {
            rightFoodTime += Time.deltaTime;
        }
    }

    public void StationWarmingUp()
    {
        foodTransform_1 = GameObject.Find("RearCenter").transform;
        foodTransform_2 = GameObject.Find("MiddleCenter").transform;
        // Exits open at 2 s; the buttons and the physics bodies come one second later.
        Invoke("ButtonCanClick", 3);
        Invoke("FoodExitBarOpen", 2f);
        // Adding bodies only now keeps the existing Food items still until the station is ready.
        Invoke("AddFoodRigidbody", 3);
    }

    public void StationFinish()
    {
        ButtonCannotClick();
        FoodExitBarClose();
        Invoke("DestoyFoodRigidbody", 4);
    }

    private void AddFoodRigidbody()
    {
        allFood = GameObject.FindGameObjectsWithTag("Food");
        if (allFood != null)
        {
            for (int i = 0; i < allFood.Length; i++)
            {
                // Every object tagged Food gets a new Rigidbody2D here, including those placed
                // earlier.
                allFood[i].AddComponent<Rigidbody2D>();
            }
        }
    }

    private void DestoyFoodRigidbody()
    {
        allFood = GameObject.FindGameObjectsWithTag("Food");
        if (allFood != null)
        {
            for (int i = 0; i < allFood.Length; i++)
            {
                Destroy(allFood[i].GetComponent<Rigidbody2D>());
            }
        }
    }

    private void FoodExitBarOpen()
    {
        if (_stationType == StationType.MealStation)
        {
            for (int i = 0; i < _mealExit.Length; i++)
            {
                _mealExit[i].RotationPlay();
            }
        }
        if (_stationType == StationType.FruitStation || _stationType == StationType.CandyStation)
        {
            for (int i = 0; i < _candyExit.Length; i++)
            {
                _candyExit[i].MovePlayForward();
            }
        }

		for(int i = 0 ; i < exitCollider.Length ; i++)
		{
			exitCollider[i].SetActive (true);
		}
    }

    private void FoodExitBarClose()
    {
        if (_stationType == StationType.MealStation)
        {
            for (int i = 0; i < _mealExit.Length; i++)
            {
                _mealExit[i].RotationRevert();
            }
        }
        if (_stationType == StationType.FruitStation || _stationType == StationType.CandyStation)
        {
            for (int i = 0; i < _candyExit.Length; i++)
            {
                _candyExit[i].MovePlayReverse();
            }
        }

		for(int i = 0 ; i < exitCollider.Length ; i++)
		{
			exitCollider[i].SetActive (false);
		}
    }

    private void ButtonCanClick()
    {
        leftButton.GetComponent<CircleCollider2D>().enabled = true;
        rightButton.GetComponent<CircleCollider2D>().enabled = true;
        leftButtonAnim.enabled = true;
        leftButtonAnim.Play("Button Animation", -1, 0.22f);
        rightButtonAnim.enabled = true;
        rightButtonAnim.Play("Button Animation", -1, 0.22f);
        // Counters resume after the existing children. With 3 children under RearCenter and
        // foodMaxNum 5, the first left spawn is named FristFood_4.
        foodNum_1 = foodTransform_1.childCount;
        foodNum_2 = foodTransform_2.childCount;
    }

    private void ButtonCannotClick()
    {
        leftButtonAnim.enabled = false;
        // Scale is reset because disabling the Animator mid-pulse would leave the button at
        // whatever scale it had reached.
        leftButton.transform.localScale = new Vector3(1f, 1f, 1f);
        rightButtonAnim.enabled = false;
        rightButton.transform.localScale = new Vector3(1f, 1f, 1f);
        leftButton.GetComponent<CircleCollider2D>().enabled = false;
        rightButton.GetComponent<CircleCollider2D>().enabled = false;
        // Cancels any held-button repeat so spawning stops when the station finishes.
        LeftButtonOffPress();
        RightButtonOffPress();
    }

    public void LeftButtonOnClick()
    {
        // A click spawns only if half the gap has passed. With foodGapTime 1, clicks spawn at most
        // every 0.5 s.
        if (leftFoodTime >= foodGapTime * 0.5f)
        {
            leftFoodTime = 0f;
            InstantiateFirstFood();
        }
    }

    public void LeftButtonOnPress()
    {
        // While held, the first spawn comes after foodGapTime and then one every foodGapTime,
        // until LeftButtonOffPress cancels it.
        InvokeRepeating("InstantiateFirstFood", foodGapTime, foodGapTime);
        leftButtonAnim.enabled = false;
        _dragPullRing.PullRingJoin();
        App.MgrAudio.Play(leftButtonAudio);
    }

    public void LeftButtonOffPress()
    {
        CancelInvoke("InstantiateFirstFood");
    }

    private void InstantiateFirstFood()
    {
        // With foodMaxNum 5 the counter runs 1,2,3,4,5,1,…, so at most five names are in use.
        if (foodNum_1 < foodMaxNum)
        {
            foodNum_1 += 1;
        }
        else
        {
            foodNum_1 = 1;
        }

        // This looks up the older item before the new one takes its name, then starts that item's
        // DestoryFoods.
        GameObject objBefore = GameObject.Find("FristFood_" + foodNum_1);
        if (objBefore != null)
        {
            objBefore.GetComponent<DestoryFood>().StartCoroutine("DestoryFoods");
        }

        // Quaternion.EulerAngles takes radians. Random.Range(5, 17) on ints yields 5–16, giving a
        // z tilt of 0.5–1.6 rad.
        GameObject obj = Instantiate(Food_1, foodSpawn_1.transform.position, Quaternion.EulerAngles(0f, 0f, Random.Range(5, 17) * 0.1f));
        obj.name = "FristFood_" + foodNum_1;
        // Parenting under foodTransform_1 keeps childCount in step with the spawned items.
        obj.transform.parent = foodTransform_1;
    }

    public void RightButtonOnClick()
    {
        if (rightFoodTime >= foodGapTime * 0.5f)
        {
            rightFoodTime = 0f;
            // The right button mirrors the left, using foodNum_2, SecondFood_ names and
            // foodTransform_2.
            InstantiateSecondFood();
        }
    }

    public void RightButtonOnPress()
    {
        InvokeRepeating("InstantiateSecondFood", foodGapTime, foodGapTime);
        rightButtonAnim.enabled = false;
        _dragPullRing.PullRingJoin();
        App.MgrAudio.Play(rightButtonAudio);
    }

    public void RightButtonOffPress()
    {
        CancelInvoke("InstantiateSecondFood");
    }

    private void InstantiateSecondFood()
    {
        if (foodNum_2 < foodMaxNum)
        {
            foodNum_2 += 1;
        }
        else
        {
            foodNum_2 = 1;
        }

        GameObject objBefore = GameObject.Find("SecondFood_" + foodNum_2);
        if (objBefore != null)
        {
            objBefore.GetComponent<DestoryFood>().StartCoroutine("DestoryFoods");
        }

        GameObject obj = Instantiate(Food_2, foodSpawn_2.transform.position, Quaternion.EulerAngles(0f, 0f, Random.Range(5, 17) * 0.1f));
        obj.name = "SecondFood_" + foodNum_2;
        obj.transform.parent = foodTransform_2;
    }

    public enum StationType
    {
        FruitStation,
        MealStation,
        CandyStation
    }
}
