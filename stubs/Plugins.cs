// Stand-ins for the iTween and FingerGestures plug-ins. iTween.MoveBy really moves its object by
// the amount over its time after its delay, with its ease; FingerGestures' DragRecognizer sends
// OnDrag with a DragGesture to its object for the host's drag, while it is enabled.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeOutQuad,
        easeInCubic
    }

    Vector3 amount;
    float time;
    float delay;
    EaseType easeType;
    float elapsed;
    float applied;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Get(args, "x"), Get(args, "y"), 0f);
        tween.time = args.Contains("time") ? Get(args, "time") : 1f;
        tween.delay = Get(args, "delay");
        tween.easeType = (EaseType)args["easeType"];
    }

    static float Get(Hashtable args, string key)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : 0f;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
            return;
        float t = Math.Min(1f, (elapsed - delay) / time);
        float eased = easeType == EaseType.easeOutQuad ? -t * (t - 2f) : t * t * t;
        transform.localPosition = transform.localPosition + amount * (eased - applied);
        applied = eased;
        if (t >= 1f)
            Destroy(this);
    }
}

public class DragGesture
{
    public Vector2 DeltaMove;
}

public class DragRecognizer : MonoBehaviour
{
    /// <summary>The host's drag on this object: recognised only while enabled and reachable.</summary>
    public void Drag(Vector2 deltaMove)
    {
        Collider2D collider = GetComponent<Collider2D>();
        if (enabled && gameObject.activeInHierarchy && collider != null && collider.enabled)
            gameObject.SendMessage("OnDrag", new DragGesture { DeltaMove = deltaMove });
    }
}
