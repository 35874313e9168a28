// Stand-in for the NGUI plug-in: UICamera (the pointer's events, sent by the host), UIEventListener,
// the tweens (UITweener, TweenPosition, TweenScale, TweenRotation), SpringPosition and UIDragObject.
// The tweens really move, scale or turn their object over their duration.
using System;
using UnityEngine;

/// <summary>
/// NGUI's camera: the host's pointer. An event reaches an object only while it is active; a press,
/// a click and a drag-over find it under the pointer, so they also need its collider enabled, while
/// the release and the drag-out go to the object that the pointer already holds.
/// </summary>
public static class UICamera
{
    /// <summary>A tap: press, release, then click.</summary>
    public static void Tap(GameObject go)
    {
        if (!Hit(go))
            return;
        Press(go, true);
        Press(go, false);
        if (Hit(go))
            Send(go, "OnClick", null);
    }

    public static void Press(GameObject go, bool isDown)
    {
        if (!isDown || Hit(go))
            Send(go, "OnPress", isDown);
    }

    public static void DragOver(GameObject go)
    {
        if (Hit(go))
            Send(go, "OnDragOver", null);
    }

    public static void DragOut(GameObject go)
    {
        Send(go, "OnDragOut", null);
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        Send(go, "OnDrag", delta);
    }

    static bool Hit(GameObject go)
    {
        Collider2D collider = go.GetComponent<Collider2D>();
        return collider != null && collider.enabled;
    }

    static void Send(GameObject go, string message, object value)
    {
        if (go.activeInHierarchy)
            go.SendMessage(message, value);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VoidDelegate onDragOver;
    public VoidDelegate onDragOut;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnDragOver() { if (onDragOver != null) onDragOver(gameObject); }
    void OnDragOut() { if (onDragOut != null) onDragOut(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
            listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>
/// Moves its factor from 0 to 1 (forward) or back over its duration while enabled, and turns
/// itself off at the end. An enabled tween plays as its object starts.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut
    }

    public Method method = Method.Linear;
    public float duration = 1f;
    float mFactor;
    float mDirection = 1f;

    void Update()
    {
        mFactor += duration > 0f ? mDirection * Time.deltaTime / duration : mDirection;
        bool finished = mFactor >= 1f || mFactor <= 0f;
        mFactor = Math.Clamp(mFactor, 0f, 1f);
        float f = mFactor;
        if (method == Method.EaseIn)
            f = 1f - (float)Math.Sin(0.5 * Math.PI * (1f - f));
        else if (method == Method.EaseOut)
            f = (float)Math.Sin(0.5 * Math.PI * f);
        OnUpdate(f);
        if (finished)
            enabled = false;
    }

    protected abstract void OnUpdate(float factor);

    public void PlayForward()
    {
        mDirection = 1f;
        enabled = true;
    }

    public void PlayReverse()
    {
        mDirection = -1f;
        enabled = true;
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
            tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.mFactor = 0f;
        tween.PlayForward();
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1f, 1f, 1f);
    public Vector3 to = new Vector3(1f, 1f, 1f);

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
}

// Euler angles in degrees.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
    }
}

/// <summary>Springs its object's local position to the target, then turns itself off.</summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    void Update()
    {
        Vector3 rest = target - transform.localPosition;
        if (Math.Abs(rest.x) + Math.Abs(rest.y) + Math.Abs(rest.z) < 0.001f)
        {
            transform.localPosition = target;
            enabled = false;
            return;
        }
        transform.localPosition = transform.localPosition + rest * (1f - (float)Math.Exp(-strength * Time.deltaTime));
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition spring = go.GetComponent<SpringPosition>();
        if (spring == null)
            spring = go.AddComponent<SpringPosition>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }
}

/// <summary>Moves its object with the pointer's drag while enabled.</summary>
public class UIDragObject : MonoBehaviour
{
    void OnDrag(Vector2 delta)
    {
        if (enabled)
            transform.position = transform.position + (Vector3)delta;
    }
}
