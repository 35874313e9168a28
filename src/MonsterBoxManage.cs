/*
 * A box monster pops up when the Player enters its trigger while the train's actual x velocity
 * exceeds 1. It then enables its own collider and hides the trigger, and its kind's sound plays
 * 0.6 s later. A click hides it, stops that sound and plays a reaction. One second after the
 * click, ColliderFalse turns the collider off and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;

public class MonsterBoxManage : MonoBehaviour {
    private Animator anim;
    public BoxMonsterKind _boxMonsterKind;
    public GameObject m_Trigger;
    private TrainMove _trainMove;

    void Start () {
        anim = GetComponent<Animator>();
        anim.SetBool("isCome", false);
        // The collider stays off until the monster appears, so it cannot be clicked while hidden.
        GetComponent<Collider2D>().enabled = false;

        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += delegate (GameObject go, Collider2D other) {
            if (other.tag == "Player") {
                _trainMove = SceneManage._instance.m_Train.GetComponent<TrainMove>();
                // A train that is stopped, reversing, or moving at 1 or slower does not wake the
                // monster.
                if (_trainMove.actualVelocity.x > 1f)
                {
                    anim.SetBool("isCome", true);
                    CancelInvoke("ColliderFalse");
                    GetComponent<Collider2D>().enabled = true;
                    // Deactivating the trigger stops re-entries from restarting the appearance
                    // until ColliderFalse re-enables it.
                    m_Trigger.SetActive(false);

                    switch (_boxMonsterKind)
                    {
                        case BoxMonsterKind.purple:
                            StartCoroutine(AudioPlay("monster_1"));
                            break;
                        case BoxMonsterKind.green:
                            StartCoroutine(AudioPlay("monster_2"));
                            break;
                        case BoxMonsterKind.blue:
                            StartCoroutine(AudioPlay("monster_3"));
                            break;
                        case BoxMonsterKind.cyan:
                            StartCoroutine(AudioPlay("monster_4"));
                            break;
                    }
                }
            }
        };

        UIEventListener.Get(gameObject).onClick += delegate (GameObject go)
        {
            OnClickMonster();
            // The collider stays on for one second after a click, so more clicks in that window
            // replay the reaction.
            Invoke("ColliderFalse", 1f);
        };
    }

    public void OnClickMonster()
    {
        anim.SetBool("isCome", false);
        switch (_boxMonsterKind)
        {
            case BoxMonsterKind.purple:
                App.MgrAudio.Stop("monster_1");
                App.MgrAudio.Play("mst_oh1");
                break;
            case BoxMonsterKind.green:
                App.MgrAudio.Stop("monster_2");
                App.MgrAudio.Play("mst_oh2");
                break;
            case BoxMonsterKind.blue:
                App.MgrAudio.Stop("monster_3");
                App.MgrAudio.Play("mst_oh3");
                break;
            case BoxMonsterKind.cyan:
                App.MgrAudio.Stop("monster_4");
                App.MgrAudio.Play("mst_oh4");
                break;
        }
    }

    private void ColliderFalse()
    {
        GetComponent<Collider2D>().enabled = false;
        m_Trigger.SetActive(true);
    }

    IEnumerator AudioPlay(string audioName)
    {
        yield return new WaitForSeconds(0.6f);
        App.MgrAudio.Play(audioName);
    }

    public enum BoxMonsterKind
    {
        purple,
        green,
        blue,
        cyan
    }
}
