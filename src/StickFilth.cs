/*
 * Tracks dirt on the train. Entering a Soil trigger shows wheel dirt and particles tinted with
 * that Soil's Water color. Entering a Water trigger while dirty fades all dirt out and hides it
 * after 2.1 s. BodyFilthShow is public and reveals the body dirt 0.2 s after it is started.
 * isClean makes Water act only after Soil has dirtied the train.
 */
using UnityEngine;
using System.Collections;

public class StickFilth : MonoBehaviour
{
    public GameObject wheelFilth;
    public GameObject bodyFilth;
    public GameObject filthParticle;

    private Animator wheelAnim;
    private Animator bodyAnim;
    private SpriteRenderer wheelSpriteRenderer;
    private SpriteRenderer bodySpriteRenderer;
    private SpriteRenderer particleSpriteRenderer;

    private bool isClean = false;

    // Use this for initialization
    void Start()
    {
        wheelAnim = wheelFilth.GetComponent<Animator>();
        wheelSpriteRenderer = wheelFilth.GetComponent<SpriteRenderer>();
        bodyAnim = bodyFilth.GetComponent<Animator>();
        bodySpriteRenderer = bodyFilth.GetComponent<SpriteRenderer>();
        particleSpriteRenderer = filthParticle.GetComponent<SpriteRenderer>();

        wheelFilth.SetActive(false);
        bodyFilth.SetActive(false);
        filthParticle.SetActive(false);
        isClean = true;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            wheelFilth.SetActive(true);
            filthParticle.SetActive(true);
            wheelSpriteRenderer.color = col.GetComponent<Water>()._Color;
            particleSpriteRenderer.color = col.GetComponent<Water>()._Color;
            // The body sprite is tinted now while still hidden, so it already has the matching
            // color when BodyFilthShow reveals it.
            bodySpriteRenderer.color = col.GetComponent<Water>()._Color;
            wheelAnim.SetBool("isShow", true);
            // Stopping a running cleanup keeps new dirt from being hidden by a fade that began
            // before this contact.
            StopCoroutine("AllFilthDisapear");
            isClean = false;
        }
        if (col.tag == "Water" && isClean == false)
        {
            StartCoroutine("AllFilthDisapear");
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Soil")
        {
            filthParticle.SetActive(false);
        }
    }

    public IEnumerator BodyFilthShow()
    {
        yield return new WaitForSeconds(0.2f);
        bodyFilth.SetActive(true);
        bodyAnim.SetBool("isShow", true);
    }

    IEnumerator AllFilthDisapear()
    {
        wheelAnim.SetBool("isShow", false);
        bodyAnim.SetBool("isShow", false);
        yield return new WaitForSeconds(2.1f);
        wheelFilth.SetActive(false);
        bodyFilth.SetActive(false);
        isClean = true;
    }
}
