// Stand-in for LeanTween: starts tweens of position, scale, rotation and plain values; a hidden driver steps them on the engine's frames.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Add creates the hidden driver on first use, or again once it has been destroyed, clearing any
/// tweens left from the old one. Step walks a copy of the list so callbacks may start tweens
/// meanwhile. It drops tweens whose target is gone without completing them, and removes a finished
/// tween before its callback runs.
/// </summary>
public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();
    private static LeanTweenDriver driver;

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.Move, gameObject, time);
        d.to = to;
        return Add(d);
    }

    public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.MovePath, gameObject, time);
        d.path = new LTBezierPath(to);
        return Add(d);
    }

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.MoveRect, rectTrans.gameObject, time);
        d.rect = rectTrans;
        d.to = to;
        return Add(d);
    }

    public static LTDescr moveX(RectTransform rectTrans, float to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.MoveRectX, rectTrans.gameObject, time);
        d.rect = rectTrans;
        d.to = new Vector3(to, 0f, 0f);
        return Add(d);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.MoveLocal, gameObject, time);
        d.to = to;
        return Add(d);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.MoveLocalY, gameObject, time);
        d.to = new Vector3(0f, to, 0f);
        return Add(d);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.Scale, gameObject, time);
        d.to = to;
        return Add(d);
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.Value, gameObject, time);
        d.from = new Vector3(from, 0f, 0f);
        d.to = new Vector3(to, 0f, 0f);
        return Add(d);
    }

    // Turns the object by `add` degrees around its local axis over the time; setOnUpdate receives the angle turned so far.
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr d = new LTDescr(LTDescr.Kind.RotateAroundLocal, gameObject, time);
        d.axis = axis;
        d.to = new Vector3(add, 0f, 0f);
        return Add(d);
    }

    private static LTDescr Add(LTDescr d)
    {
        // A driver destroyed with the engine's reset takes its tweens with it.
        if (driver == null)
        {
            tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<LeanTweenDriver>();
        }
        tweens.Add(d);
        return d;
    }

    internal static void Step(float dt)
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (!tweens.Contains(d))
            {
                continue;
            }
            if (d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.Step(dt))
            {
                tweens.Remove(d);
                d.Complete();
            }
        }
    }
}

internal class LeanTweenDriver : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Step(Time.deltaTime);
    }
}
