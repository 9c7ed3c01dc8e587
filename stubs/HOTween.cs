// Stand-in for HOTween, the tween library: a small working replacement with the calls the game makes.
// A tween changes a public property (Vector3, Color, or a Quaternion given Euler angles) of
// its target, linearly, from its value when the tween starts (after the delay) to the given one.
// Engine.RunFrame advances the tweens; one whose target's object is destroyed ends.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween;

public enum LoopType { Yoyo, Incremental }

public enum EaseType { Linear }

public enum UpdateType { TimeScaleIndependentUpdate }

public class TweenParms
{
    internal string property;
    internal object endValue;
    internal float delay;
    internal int loops = 1;
    internal LoopType loopType;
    internal Action onComplete;

    public TweenParms Prop(string p_propName, object p_endVal)
    {
        property = p_propName;
        endValue = p_endVal;
        return this;
    }

    public TweenParms Delay(float p_delay)
    {
        delay = p_delay;
        return this;
    }

    // -1 loops for ever.
    public TweenParms Loops(int p_loops, LoopType p_loopType)
    {
        loops = p_loops;
        loopType = p_loopType;
        return this;
    }

    public TweenParms OnComplete(Action p_function)
    {
        onComplete = p_function;
        return this;
    }

    // Linear is the only ease, and there is one clock for every update type.
    public TweenParms Ease(EaseType p_easeType) => this;
    public TweenParms UpdateType(UpdateType p_updateType) => this;
}

public class Tweener
{
    private object target;
    private float duration;
    private TweenParms parms;
    private PropertyInfo property;
    private double elapsed;
    private float[] from, to;

    internal Tweener(object target, float duration, TweenParms parms)
    {
        this.target = target;
        this.duration = duration;
        this.parms = parms;
        property = target.GetType().GetProperty(parms.property);
    }

    // False once the tween has ended.
    internal bool Step(float seconds)
    {
        if (target is Component c && c.gameObject.destroyed)
        {
            return false;
        }
        double t = (elapsed += seconds) - parms.delay;
        if (t < 0)
        {
            return true;
        }
        from ??= Floats(property.GetValue(target));
        to ??= Floats(parms.endValue);
        int loop = (int)(t / duration);
        double f = t / duration - loop;
        bool done = parms.loops >= 0 && loop >= parms.loops;
        if (done)
        {
            loop = parms.loops - 1;
            f = 1;
        }
        if (parms.loopType == LoopType.Yoyo && loop % 2 == 1)
        {
            f = 1 - f;
        }
        else if (parms.loopType == LoopType.Incremental)
        {
            f += loop;
        }
        float[] v = from.Select((a, i) => (float)(a * (1 - f) + to[i] * f)).ToArray();
        property.SetValue(target, v.Length == 4 ? new Color(v[0], v[1], v[2], v[3])
            : property.PropertyType == typeof(Quaternion) ? Quaternion.Euler(v[0], v[1], v[2]) : new Vector3(v[0], v[1], v[2]));
        if (done)
        {
            parms.onComplete?.Invoke();
        }
        return !done;
    }

    private static float[] Floats(object value)
    {
        if (value is Color c)
        {
            return new[] { c.r, c.g, c.b, c.a };
        }
        Vector3 v = value is Quaternion q ? q.eulerAngles : (Vector3)value;
        return new[] { v.x, v.y, v.z };
    }
}

public static class HOTween
{
    private static List<Tweener> tweens = new List<Tweener>();

    public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
    {
        Tweener tweener = new Tweener(p_target, p_duration, p_parms);
        tweens.Add(tweener);
        return tweener;
    }

    internal static void Step(float seconds)
    {
        foreach (Tweener t in tweens.ToList().Where(t => !t.Step(seconds)))
        {
            tweens.Remove(t);
        }
    }
}
