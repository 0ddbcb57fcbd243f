// Stand-in for the LeanTween asset: tweens of position, local x/y, y, scale and plain values, advanced each
// frame by a hidden "~LeanTween" object; every ease (an AnimationCurve too) runs linear. setOnStart fires on
// the first frame, setOnUpdate every frame, setOnComplete at the end; setLoopCount(n) plays the tween n
// times; cancel drops a tween without its callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only five ease names are declared here, whereas LeanTween's LeanTweenType offers many more, such
/// as easeInOutQuad and easeOutBack, plus loop modes such as pingPong.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutQuad,
    easeInQuad,
    easeOutSine,
    punch
}

public class LTDescr
{
    internal enum Kind { Move, MoveLocalX, MoveLocalY, MoveY, Scale, Value }

    static int lastId;

    internal readonly Kind kind;
    internal readonly GameObject target;
    internal readonly Transform toTrans;
    internal Vector3 from, to;
    internal readonly float time;
    internal float passed;
    internal bool started;
    internal int loopCount = 1;
    internal Action onStart, onComplete;
    internal Action<float> onUpdateFloat;
    internal Action<Vector2> onUpdateVector2;

    public int id { get; private set; }

    internal LTDescr(Kind kind, GameObject target, Transform toTrans, Vector3 from, Vector3 to, float time)
    {
        this.kind = kind;
        this.target = target;
        this.toTrans = toTrans;
        this.from = from;
        this.to = to;
        this.time = time;
        id = ++lastId;
    }

    /// <summary>
    /// The ease argument is discarded, so Apply always receives the plain elapsed ratio; in
    /// LeanTween the chosen ease reshapes that ratio, so punch or easeOutQuad tweens here move in a
    /// straight line instead.
    /// </summary>
    public LTDescr setEase(LeanTweenType easeType)
    {
        return this;
    }

    public LTDescr setEase(AnimationCurve easeCurve)
    {
        return this;
    }

    public LTDescr setOnStart(Action onStart)
    {
        this.onStart = onStart;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdateFloat = onUpdate;
        return this;
    }

    public LTDescr setOnUpdate(Action<Vector2> onUpdate)
    {
        onUpdateVector2 = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setLoopCount(int loopCount)
    {
        this.loopCount = loopCount;
        return this;
    }

    // The start value is read when the tween begins, as LeanTween does.
    internal void Begin()
    {
        Transform t = target != null ? target.transform : null;
        switch (kind)
        {
            case Kind.Move: from = t.position; break;
            case Kind.MoveLocalX: from = new Vector3(t.localPosition.x, 0f, 0f); break;
            case Kind.MoveLocalY: from = new Vector3(0f, t.localPosition.y, 0f); break;
            case Kind.MoveY: from = new Vector3(0f, t.position.y, 0f); break;
            case Kind.Scale: from = t.localScale; break;
        }
    }

    internal void Apply(float ratio)
    {
        if (toTrans != null)
        {
            to = toTrans.position;
        }
        Vector3 v = from + (to - from) * ratio;
        Transform t = target != null ? target.transform : null;
        switch (kind)
        {
            case Kind.Move: t.position = v; break;
            case Kind.MoveLocalX: t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z); break;
            case Kind.MoveLocalY: t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z); break;
            case Kind.MoveY: t.position = new Vector3(t.position.x, v.y, t.position.z); break;
            case Kind.Scale: t.localScale = v; break;
        }
        if (onUpdateFloat != null)
        {
            onUpdateFloat(v.x);
        }
        if (onUpdateVector2 != null)
        {
            onUpdateVector2(v);
        }
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(LTDescr d)
    {
        // The runner is made on first use, and again after the engine has destroyed everything; tweens of
        // the old world go with it.
        if (runner == null)
        {
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        // The list has no size limit here, unlike LeanTween, which reserves a fixed number of
        // tween slots when it initialises and logs an error once all of them are in use.
        tweens.Add(d);
        return d;
    }

    void Update()
    {
        float dt = Time.deltaTime;
        foreach (LTDescr d in tweens.ToArray())
        {
            // Skips tweens cancelled by a callback earlier this frame, and drops those whose object is gone.
            if (!tweens.Contains(d))
            {
                continue;
            }
            if (d.kind != LTDescr.Kind.Value && d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (!d.started)
            {
                d.started = true;
                d.Begin();
                if (d.onStart != null)
                {
                    d.onStart();
                }
            }
            d.passed += dt;
            float ratio = d.time > 0f ? Math.Min(d.passed / d.time, 1f) : 1f;
            d.Apply(ratio);
            if (ratio < 1f)
            {
                continue;
            }
            if (d.loopCount > 1)
            {
                d.loopCount--;
                d.passed = 0f;
                continue;
            }
            tweens.Remove(d);
            if (d.onComplete != null)
            {
                d.onComplete();
            }
        }
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Move, gameObject, null, Vector3.zero, to, time));
    }

    public static LTDescr move(GameObject gameObject, Vector2 to, float time)
    {
        return move(gameObject, new Vector3(to.x, to.y, gameObject.transform.position.z), time);
    }

    // Follows the target transform while it moves.
    public static LTDescr move(GameObject gameObject, Transform to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Move, gameObject, to, Vector3.zero, to.position, time));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveLocalX, gameObject, null, Vector3.zero, new Vector3(to, 0f, 0f), time));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveLocalY, gameObject, null, Vector3.zero, new Vector3(0f, to, 0f), time));
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.MoveY, gameObject, null, Vector3.zero, new Vector3(0f, to, 0f), time));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Scale, gameObject, null, Vector3.zero, to, time));
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return scale(rectTrans.gameObject, to, time);
    }

    public static LTDescr value(float from, float to, float time)
    {
        return Add(new LTDescr(LTDescr.Kind.Value, null, null, new Vector3(from, 0f, 0f), new Vector3(to, 0f, 0f), time));
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(d => d.target == gameObject && d.kind != LTDescr.Kind.Value);
    }

    public static void cancel(RectTransform rect)
    {
        cancel(rect.gameObject);
    }

    public static void cancel(int uniqueId)
    {
        tweens.RemoveAll(d => d.id == uniqueId);
    }

    public static void cancelAll()
    {
        tweens.Clear();
    }
}
