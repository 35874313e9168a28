/*
 * Drives a map selection screen with four maps: each map's click handler presses the tapped
 * object, starts an async load of its scene and disables every map collider, so only one load can
 * begin. MapLock greys out maps two to four, shows their lock overlays and records the state in
 * isLock; map one is never locked. The animation methods re-enable a map's collider and animators.
 * For maps two to four they do nothing while isLock is set, so MapLock(true) must run before them
 * to keep locked maps from becoming clickable.
 */
using UnityEngine;


public class SelectMap : MonoBehaviour {

	public MapOne mapOne ;
	public MapTwo mapTwo ;
	public MapThree mapThree ;
	public MapFour mapFour ;

    /// <summary>
    /// Set only by MapLock and read by the animation methods of maps two to four, which return
    /// early while it is true.
    /// </summary>
    private bool isLock;

    // Use this for initialization
	void Start () {
        App.MgrAudio.Play("sohappy_loop4", true, 0.6f, 1f);
		// Each map object is tied to one scene name, e_01 to e_04 in map order; the GameObject
		// handed to the handler is the clicked map, which ChangeScene animates.
		UIEventListener.Get(mapOne.map).onClick += (GameObject go) => {
			ChangeScene(go,"e_01");
		};
		UIEventListener.Get(mapTwo.map).onClick += (GameObject go) => {
			ChangeScene(go,"e_02");
		};
		UIEventListener.Get(mapThree.map).onClick += (GameObject go) => {
			ChangeScene(go,"e_03");
		};
		UIEventListener.Get(mapFour.map).onClick += (GameObject go) => {
			ChangeScene(go,"e_04");
		};
	}
	
	void ChangeScene (GameObject go, string sceneName)
	{
		App.MgrTool.TweenPress(go, 0.2f, 1.2f);
		App.MgrLevel.Load(sceneName,1f, LoadType.LoadingCacheStreamFadeInAsync);
		// All four colliders go off together, so a second tap on any map cannot start another
		// load; only the animation methods turn a collider back on.
		mapOne.map.GetComponent<Collider2D>().enabled =false;
		mapTwo.map.GetComponent<Collider2D>().enabled =false;
		mapThree.map.GetComponent<Collider2D>().enabled =false;
		mapFour.map.GetComponent<Collider2D>().enabled =false;
        App.MgrAudio.Play("click_touch_cartoon", false, 1f, 1f);
	}
	/// <summary>
	/// 地图锁
	/// </summary>
	/// <param name="mapLock">If set to <c>true</c> map lock.</param>
	public void MapLock (bool mapLock)
	{
        // Half grey multiplies each sprite's colour, so a pure white pixel renders as (0.5, 0.5,
        // 0.5); the white colour restores the sprite's own colours on unlock.
        Color colorLock = new Color(0.5f, 0.5f, 0.5f, 1);
        Color color = new Color(1, 1, 1, 1);
		if (mapLock) {
            isLock = true;

            mapTwo.maplock.SetActive (true);
			mapTwo.map.GetComponent<SpriteRenderer>().color = colorLock;
			mapTwo.food.GetComponent<SpriteRenderer>().color = colorLock;

			mapThree.maplock.SetActive (true);
			mapThree.map.GetComponent<SpriteRenderer>().color = colorLock;
			mapThree.candy_1.GetComponent<SpriteRenderer>().color = colorLock;
			mapThree.candy_2.GetComponent<SpriteRenderer>().color = colorLock;
			mapThree.light_1.GetComponent<SpriteRenderer>().color = colorLock;
			mapThree.light_2.GetComponent<SpriteRenderer>().color = colorLock;

			mapFour.maplock.SetActive (true);
			mapFour.map.GetComponent<SpriteRenderer>().color = colorLock;
			mapFour.monster_1.GetComponent<SpriteRenderer>().color = colorLock;
			mapFour.monster_2.GetComponent<SpriteRenderer>().color = colorLock;
			mapFour.monster_3.GetComponent<SpriteRenderer>().color = colorLock;
		} else {
            // Unlocking does not enable colliders or animators; MapTwoAnimation, MapThreeAnimation
            // and MapFourAnimation must be called again afterwards.
            isLock = false;

            mapTwo.maplock.SetActive (false);
			mapTwo.map.GetComponent<SpriteRenderer>().color = color;
			mapTwo.food.GetComponent<SpriteRenderer>().color = color;
			
			mapThree.maplock.SetActive (false);
			mapThree.map.GetComponent<SpriteRenderer>().color = color;
			mapThree.candy_1.GetComponent<SpriteRenderer>().color = color;
			mapThree.candy_2.GetComponent<SpriteRenderer>().color = color;
			mapThree.light_1.GetComponent<SpriteRenderer>().color = color;
			mapThree.light_2.GetComponent<SpriteRenderer>().color = color;
			
			mapFour.maplock.SetActive (false);
			mapFour.map.GetComponent<SpriteRenderer>().color = color;
			mapFour.monster_1.GetComponent<SpriteRenderer>().color = color;
			mapFour.monster_2.GetComponent<SpriteRenderer>().color = color;
			mapFour.monster_3.GetComponent<SpriteRenderer>().color = color;
		}
	}
	/// <summary>
	/// 开启动画
	/// </summary>
	public void MapOneAnimation ()
	{
		mapOne.map.GetComponent<Collider2D>().enabled =true;
		mapOne.fruit_1.GetComponent<Animator>().enabled=true;
		mapOne.fruit_2.GetComponent<Animator>().enabled=true;
	}
	public void MapTwoAnimation ()
	{
        if (isLock)
            return;
		mapTwo.map.GetComponent<Collider2D>().enabled =true;
		mapTwo.food.GetComponent<Animator>().enabled=true;
	}
	public void MapThreeAnimation ()
	{
        if (isLock)
            return;
		mapThree.map.GetComponent<Collider2D>().enabled =true;
		mapThree.candy_1.GetComponent<Animator>().enabled=true;
		mapThree.candy_2.GetComponent<Animator>().enabled=true;
	}
	public void MapFourAnimation ()
	{
        if (isLock)
            return;
        mapFour.map.GetComponent<Collider2D>().enabled =true;
		mapFour.monster_1.GetComponent<Animator>().enabled=true;
		mapFour.monster_2.GetComponent<Animator>().enabled=true;
		mapFour.monster_3.GetComponent<Animator>().enabled=true;
	}
}
