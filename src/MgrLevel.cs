using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public enum LoadType
{
    LoadingCacheStreamFadeAsync,
    StreamFadeAsync,
    LoadingCacheStreamFadeInAsync
}

/// <summary>
/// Opens scenes. The load starts once the delay has passed, and the sounds that are playing stop
/// as the next scene opens; the load types differ only in the screen's fade, which this build does
/// not draw.
/// </summary>
public class MgrLevel : MonoBehaviour
{
    public void Load(string sceneName, float delay, LoadType loadType)
    {
        StartCoroutine(LoadAfter(sceneName, delay));
    }

    IEnumerator LoadAfter(string sceneName, float delay)
    {
        yield return new WaitForSeconds(delay);
        App.MgrAudio.StopAll();
        SceneManager.LoadScene(sceneName);
    }
}
