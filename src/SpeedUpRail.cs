/*
 * Swaps between two objects on a fixed interval, and can lift the rail and its signs in sprite
 * sorting order.
 */
using UnityEngine;

public class SpeedUpRail : MonoBehaviour
{
    public GameObject firstObj;
    public GameObject secondObj;
    public float time = 0.5f;
    private int i = 1;
    public SpriteRenderer rail;
    public SpriteRenderer[] sign;

    // Use this for initialization
    void Start()
    {
        // time is read only here, so changing it after Start does not alter the swap rate. The
        // delay of 0 makes the first swap happen at once.
        InvokeRepeating("Change", 0, time);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Change()
    {
        // i flips sign on each call, so the first call shows firstObj and the next shows
        // secondObj.
        if (i > 0)
        {
            i = -1;
            firstObj.SetActive(true);
            secondObj.SetActive(false);
        }
        else
        {
            i = 1;
            firstObj.SetActive(false);
            secondObj.SetActive(true);
        }
    }

    public void ChangeOrde()
    {
        // The signs go to 44, one above the rail's 43, so they draw over it.
        rail.sortingOrder = 43;
        for (int m = 0; m < sign.Length; m++)
        {
            sign[m].sortingOrder = 44;
        }
    }
}
