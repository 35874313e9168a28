using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Small shared tweens and a delayed call. They run on the App object, so they outlive the scene
/// that starts them.
/// </summary>
public class MgrTool : MonoBehaviour
{
    /// <summary>
    /// A short side-to-side shake after the delay, settling back where the object was.
    /// </summary>
    public void TweenShake(GameObject go, float delay = 0f)
    {
        StartCoroutine(Shake(go, delay));
    }

    /// <summary>
    /// Pops the object to the scale over half the time, then back over the other half.
    /// </summary>
    public void TweenPress(GameObject go, float time, float scale)
    {
        StartCoroutine(Press(go, time, scale));
    }

    public void YieldMethod(float delay, Action action)
    {
        StartCoroutine(Yield(delay, action));
    }

    IEnumerator Shake(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        Vector3 start = go.transform.localPosition;
        for (int i = 0; i < 6; i++)
        {
            go.transform.localPosition = start + new Vector3(i % 2 == 0 ? 0.1f : -0.1f, 0f, 0f);
            yield return new WaitForSeconds(0.05f);
        }
        go.transform.localPosition = start;
    }

    IEnumerator Press(GameObject go, float time, float scale)
    {
        Vector3 start = go.transform.localScale;
        TweenScale.Begin(go, time * 0.5f, start * scale);
        yield return new WaitForSeconds(time * 0.5f);
        TweenScale.Begin(go, time * 0.5f, start);
    }

    IEnumerator Yield(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        action();
    }
}
