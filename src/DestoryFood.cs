/*
 * Controls the 2D physics and lifetime of one spawned food item. At Start the item stops colliding
 * with every wheel, and a Sweet item also stops colliding with every train box bed. Each frame, a
 * Sweet item also stops colliding with every object tagged Food. The hit-sound branches play a
 * kind-specific sound, and the isaudio flag limits each item to at most one hit sound. Touching
 * FoodLimit destroys the item at once, and a non-Sweet item touching Terrain is destroyed three
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class DestoryFood : MonoBehaviour {

    private GameObject[] trainWheel;
    private GameObject[] trainBoxBed;
    private GameObject[] foods;
    private GameObject[] monsters;
    /// <summary>
    /// Once set to true it is never reset, so later collisions stay silent for this item.
    /// </summary>
    private bool isaudio = false;
    public FoodKind _foodKind = FoodKind.Sweet;

    private void Start()
    {
        trainWheel = GameObject.FindGameObjectsWithTag("Wheel");
        for (int i = 0; i < trainWheel.Length; i++)
        {
            Physics2D.IgnoreCollision(GetComponent<Collider2D>(), trainWheel[i].GetComponent<Collider2D>());
        }
        trainBoxBed = GameObject.FindGameObjectsWithTag("TrainBoxBed");
        if (_foodKind == FoodKind.Sweet)
        {
            for (int i = 0; i < trainBoxBed.Length; i++)
            {
                Physics2D.IgnoreCollision(GetComponent<Collider2D>(), trainBoxBed[i].GetComponent<Collider2D>());
            }
        }
    }

    private void Update()
    { 
        // The Food list is re-scanned every frame for every kind, so it includes food spawned
        // after Start; DestoryFoods reuses this last scan.
        foods = GameObject.FindGameObjectsWithTag("Food");
        if (_foodKind == FoodKind.Sweet)
        {
            for (int i = 0; i < foods.Length; i++)
            {
                Physics2D.IgnoreCollision(GetComponent<Collider2D>(), foods[i].GetComponent<Collider2D>());
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.name == "FoodLimit")
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.tag == "Player"|| col.collider.tag =="TrainBox")
        {
            if (_foodKind == FoodKind.Sweet && isaudio == false)
            {
                App.MgrAudio.MultPlay("cartoon_hit4", 1, 1);
                isaudio = true;
            }
        }

        // Any kind sets isaudio here, but only LeftFood and RightFood choose a sound.
        if (col.gameObject.tag == "Food" && isaudio == false)
        {
            if (_foodKind == FoodKind.LeftFood)
            {
                App.MgrAudio.MultPlay("cartoon_hit1", 1, 1);
            }
            if (_foodKind == FoodKind.RightFood)
            {            
                App.MgrAudio.MultPlay("cartoon_hit2", 1, 1);
            }
            isaudio = true;
        }

        if (col.gameObject.tag == "Terrain" && _foodKind != FoodKind.Sweet)
        {
            Destroy(gameObject, 3);
        }
    }

    /// <summary>
    /// FoodStation starts this on an older item whose name is being reused. After 0.5 s, the item
    /// stops colliding with train box beds and with the food from the latest Update scan, whatever
    /// its kind.
    /// </summary>
    public IEnumerator DestoryFoods()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < trainBoxBed.Length; i++)
        {
            Physics2D.IgnoreCollision(this.GetComponent<Collider2D>(), trainBoxBed[i].GetComponent<Collider2D>());
        }
        for (int i = 0; i < foods.Length; i++)
        {
            Physics2D.IgnoreCollision(this.GetComponent<Collider2D>(), foods[i].GetComponent<Collider2D>());
        }
    }

    public enum FoodKind
    {
        LeftFood,
        RightFood,
        Sweet
    }
}
