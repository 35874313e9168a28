/*
 * Sets up the title screen. It shows the Chinese or English title by system language and plays
 * intro music, then starts the loop. Each physics step it drives the wheels. A button click shakes
 * the button, plays a steam sound, and asks the level manager to load selecttrain.
 */
using UnityEngine;

public class HomePageManage : MonoBehaviour {
    public GameObject englishTitle;
    public GameObject chineseTitle;
    public GameObject[] Wheels;
    public int trainSpeed = 4;
    public GameObject button;

    void Start()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            chineseTitle.SetActive(true);
            englishTitle.SetActive(false);
        }
        else
        {
            englishTitle.SetActive(true);
            chineseTitle.SetActive(false);
        }

        App.MgrAudio.Play("index_1");
        // The looping track starts 11.054 s after the intro track starts.
        Invoke("AudioLoop", 11.054f);

        UIEventListener.Get(button).onClick += delegate(GameObject go)
        {
            OnClickButton();
            // Disabling the collider keeps further clicks from starting the load again.
            button.GetComponent<Collider2D>().enabled = false;
        };
    }

    private void AudioLoop()
    {
        App.MgrAudio.Play("index_2_loop", true);
    }

    void FixedUpdate()
    {
        for (int i = 0; i <= Wheels.Length - 1; i++)
        {
            // Only x is set to trainSpeed; y velocity is kept, so gravity still acts on the
            // wheels.
            Wheels[i].GetComponent<Rigidbody2D>().velocity = new Vector2(trainSpeed, Wheels[i].GetComponent<Rigidbody2D>().velocity.y);
        }
    }

    private void OnClickButton()
    {
        button.GetComponent<TweenScale>().enabled = false;
        App.MgrTool.TweenShake(button);
        App.MgrAudio.Play("index_toy_steam_train");
        App.MgrLevel.Load("selecttrain", 1.25f, LoadType.LoadingCacheStreamFadeAsync);
    }
}
