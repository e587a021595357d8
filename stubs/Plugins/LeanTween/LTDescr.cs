// Stand-in for LeanTween: one running tween and its settings (ease, delay, callbacks), stepped by LeanTween's driver.
using System;
using UnityEngine;

/// <summary>
/// LeanTween.Step calls Step each frame. The delay is spent first, and any time left over is
/// carried into the same step. Begin then reads the starting values once, and Apply sets the target
/// from the eased ratio of elapsed to total time. A time of zero or less finishes on the first step
/// after the delay. Complete runs whichever completion callback was set last, since each setter
/// clears the other. Value and MovePath tweens take no starting value from the target.
/// </summary>
public class LTDescr
{
    internal enum Kind
    {
        Move,
        MoveLocal,
        MoveLocalY,
        MoveRect,
        MoveRectX,
        MovePath,
        Scale,
        Value,
        RotateAroundLocal
    }

    internal GameObject target;
    internal RectTransform rect;
    internal Kind kind;
    internal Vector3 from;
    internal Vector3 to;
    internal Vector3 axis;
    internal LTBezierPath path;
    internal Quaternion fromRotation;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool started;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action<float> onUpdate;
    internal Action onComplete;
    internal Action<object> onCompleteObject;
    internal object onCompleteParam;

    internal LTDescr(Kind kind, GameObject target, float time)
    {
        this.kind = kind;
        this.target = target;
        this.time = time;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        onCompleteObject = null;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete)
    {
        onCompleteObject = onComplete;
        this.onComplete = null;
        return this;
    }

    public LTDescr setOnCompleteParam(object onCompleteParam)
    {
        this.onCompleteParam = onCompleteParam;
        return this;
    }

    // Advances the tween by dt seconds; true once it has finished (its callbacks are then left to the caller).
    internal bool Step(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            Begin();
            started = true;
        }
        passed += dt;
        float ratio = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        float eased = Ease(ease, ratio);
        float value = Apply(eased);
        if (onUpdate != null)
        {
            onUpdate(value);
        }
        return ratio >= 1f;
    }

    internal void Complete()
    {
        if (onComplete != null)
        {
            onComplete();
        }
        else if (onCompleteObject != null)
        {
            onCompleteObject(onCompleteParam);
        }
    }

    // The starting values are read when the tween starts, after its delay.
    private void Begin()
    {
        Transform t = target.transform;
        switch (kind)
        {
            case Kind.Move:
                from = t.position;
                break;
            case Kind.MoveLocal:
                from = t.localPosition;
                break;
            case Kind.MoveLocalY:
                from = new Vector3(0f, t.localPosition.y, 0f);
                break;
            case Kind.MoveRect:
                from = new Vector3(rect.anchoredPosition.x, rect.anchoredPosition.y, rect.localPosition.z);
                break;
            case Kind.MoveRectX:
                from = new Vector3(rect.anchoredPosition.x, 0f, 0f);
                break;
            case Kind.Scale:
                from = t.localScale;
                break;
            case Kind.RotateAroundLocal:
                fromRotation = t.localRotation;
                break;
        }
    }

    // Sets the eased state on the target and returns the tweened value handed to setOnUpdate.
    private float Apply(float e)
    {
        Transform t = target.transform;
        switch (kind)
        {
            case Kind.Move:
                t.position = Lerp(from, to, e);
                return e;
            case Kind.MoveLocal:
                t.localPosition = Lerp(from, to, e);
                return e;
            case Kind.MoveLocalY:
            {
                float y = Mathf.LerpUnclamped(from.y, to.y, e);
                t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z);
                return y;
            }
            case Kind.MoveRect:
            {
                Vector3 p = Lerp(from, to, e);
                rect.anchoredPosition = new Vector2(p.x, p.y);
                rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y, p.z);
                return e;
            }
            case Kind.MoveRectX:
            {
                float x = Mathf.LerpUnclamped(from.x, to.x, e);
                rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y);
                return x;
            }
            case Kind.MovePath:
                t.position = path.Point(e);
                return e;
            case Kind.Scale:
                t.localScale = Lerp(from, to, e);
                return e;
            case Kind.Value:
                return Mathf.LerpUnclamped(from.x, to.x, e);
            case Kind.RotateAroundLocal:
            {
                float angle = Mathf.LerpUnclamped(0f, to.x, e);
                t.localRotation = fromRotation * Quaternion.AngleAxis(angle, axis);
                return angle;
            }
        }
        return e;
    }

    private static Vector3 Lerp(Vector3 a, Vector3 b, float e)
    {
        return a + (b - a) * e;
    }

    private static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad:
                return t * t;
            case LeanTweenType.easeOutQuad:
                return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuad:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case LeanTweenType.easeOutBack:
            {
                const float s = 1.70158f;
                float u = t - 1f;
                return u * u * ((s + 1f) * u + s) + 1f;
            }
            case LeanTweenType.easeOutCirc:
                return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeOutElastic:
                if (t <= 0f || t >= 1f)
                {
                    return t <= 0f ? 0f : 1f;
                }
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * 2f * Mathf.PI / 0.3f) + 1f;
            default:
                return t;
        }
    }
}
