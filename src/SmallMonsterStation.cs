/*
 * Picks a spot on the train for a small monster. On the player's first entry into this object's
 * trigger, FindMonsterTransform gathers six anchor transforms from the train's middle and rear
 * body. SelectTransform later chooses one of them at random, preferring anchors with no children.
 * MonsterStationWarmingUp and MonsterStationFinish only raise public flags for other code to read.
 * SelectTransform depends on the array that FindMonsterTransform fills on that first contact.
 */
using UnityEngine;
using System.Collections;
using System;

public class SmallMonsterStation : MonoBehaviour
{
    [NonSerialized]
    public bool monsterCan = false;
    [NonSerialized]
    public bool monsterCannot = false;
    public Transform[] monsterTransform;

    public Transform assignTransform;

    // Use this for initialization
    void Start()
    {
        Collider2DEvent.Get(this.gameObject).Event_TriggerEnter2D +=
        (go, other) =>
        {
            if (other.tag == "Player")
            {
                FindMonsterTransform();
                // Disabling the collider makes the lookup run once, because later player entries
                // no longer fire this handler.
                gameObject.GetComponent<Collider2D>().enabled = false;
            }
        };
    }

    void FindMonsterTransform()
    {
        monsterTransform = new Transform[6];
        for (int i = 0; i < monsterTransform.Length; i++)
        {
            // Indices 0-2 map to Monstertransform_01..03 under MiddleBody, and 3-5 map to
            // Monstertransform_04..06 under RearBody.
            if (i < 3)
            {
                monsterTransform[i] = SceneManage._instance.m_Train.transform.Find("Ensemble").Find("MiddleBody").Find(("Monstertransform_0" + (i + 1)).ToString());
            }
            else
            {
                monsterTransform[i] = SceneManage._instance.m_Train.transform.Find("Ensemble").Find("RearBody").Find(("Monstertransform_0" + (i + 1)).ToString());
            }
        }
    }

    public void MonsterStationWarmingUp()
    {
        // 还能工作
        monsterCan = true;
    }

    public void MonsterStationFinish()
    {
        // 不能工作
        monsterCannot = true;
    }

    public void SelectTransform()
    {
        ArrayList arrayList = new ArrayList();
        for (int i = 0; i < monsterTransform.Length; i++)
        {
            if (monsterTransform[i].childCount == 0)
            {
                arrayList.Add(monsterTransform[i]);
            }
        }
        Transform[] transforms = new Transform[arrayList.Count];
        transforms = (Transform[])arrayList.ToArray(typeof(Transform));
        // When every anchor already has a child, the list is empty, so it falls back to all six
        // anchors and a spot is still assigned.
        if (transforms.Length <= 0)
        {
            transforms = new Transform[monsterTransform.Length];
            transforms = monsterTransform;
        }
        // The int overload of Random.Range excludes its max, so the index spans 0 to Length-1. For
        // example, two free anchors give index 0 or 1.
        assignTransform = transforms[UnityEngine.Random.Range(0, transforms.Length)];
    }
}
