/*
 * Each frame, collects the SmallMonsterManage components here and below. It calls ComeUp on the
 * last one in that array and ComeDown on all the others.
 */
using UnityEngine;

public class MonsterOnTrain : MonoBehaviour {
    public SmallMonsterManage[] parentChild;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        IDOrde();
    }

    private void IDOrde()
    {
        parentChild = new SmallMonsterManage[transform.childCount];
        // This call replaces the array sized on the line above.
        parentChild = transform.GetComponentsInChildren<SmallMonsterManage>();
        if (parentChild.Length != 0)
        {
            if (parentChild.Length < 2)
            {
                // A single monster is simply raised.
                parentChild[0].ComeUp();
            }
            else
            {
                parentChild[parentChild.Length - 1].ComeUp();

                for (int i = 0; i < parentChild.Length - 1; i++)
                {
                    parentChild[i].ComeDown();
                }
            }
        }
    }
}
