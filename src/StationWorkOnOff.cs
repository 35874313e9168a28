/*
 * Shows and arms workStartTrigger only while the player is inside this object's trigger, and hides
 * it again on exit. Once other code sets hideItSelf, the next player exit also disables this
 * object's own collider, so it stays off.
 */
using UnityEngine;
using System;

public class StationWorkOnOff : MonoBehaviour
{
    public GameObject workStartTrigger;

    [NonSerialized]
    public bool hideItSelf = false;

    // Use this for initialization
    void Start()
    {
        workStartTrigger.SetActive(false);
        workStartTrigger.GetComponent<Collider2D>().enabled = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            workStartTrigger.SetActive(true);
            workStartTrigger.GetComponent<Collider2D>().enabled = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            workStartTrigger.SetActive(false);
            workStartTrigger.GetComponent<Collider2D>().enabled = false;

            if (hideItSelf)
            {
                GetComponent<Collider2D>().enabled = false;
            }
        }
    }
}
