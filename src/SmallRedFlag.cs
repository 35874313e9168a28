/*
 * Waits for the player to touch a separate trigger object, then switches that trigger off so it
 * fires once, starts this flag's Animator and plays a sound.
 */
using UnityEngine;

public class SmallRedFlag : MonoBehaviour
{
    public GameObject m_Trigger;
    Animator anim;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        Collider2DEvent.Get(m_Trigger).Event_TriggerEnter2D += 
            (go, other) =>
            {
                if (other.tag == "Player")
                {
                    m_Trigger.SetActive(false);
                    anim.enabled = true;
                    App.MgrAudio.Play("cartoon_mouse");
                }
            };
    }
}
