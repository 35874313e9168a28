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
/// Opens scenes. The load starts once the delay has passed; the load types differ only in the
/// screen's fade, which this build does not draw.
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
        SceneManager.LoadScene(sceneName);
    }
}
