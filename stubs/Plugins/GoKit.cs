// Stand-in for the GoKit tween library: a tween finishes at once, the end values are set on the target and onComplete runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType
{
    Linear,
    BackIn, BackOut, BackInOut,
    backIn = BackIn, backOut = BackOut,
    BackEaseIn = BackIn, BackEaseOut = BackOut,
    BACK_IN = BackIn, BACK_OUT = BackOut,
    InBack = BackIn, OutBack = BackOut, InOutBack = BackInOut,
}

public abstract class AbstractGoTween
{
    public float duration { get; protected set; }
    public bool isComplete { get; protected set; }
}

public class GoTween : AbstractGoTween
{
    public object target { get; }

    public GoTween(object target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        Type t = target.GetType();
        foreach (GoTweenConfig.Prop p in config.props)
        {
            PropertyInfo pi = t.GetProperty(p.name, BindingFlags.Public | BindingFlags.Instance);
            if (pi == null) { Debug.Log("GoKit: " + t.Name + " has no property " + p.name + ", skipped"); continue; }
            object end = p.value;
            if (p.relative) end = Add(pi.GetValue(target), end);
            pi.SetValue(target, end);
        }
        isComplete = true;
        config.complete?.Invoke(this);
    }

    static object Add(object a, object b)
    {
        if (a is Vector3 v) return v + (Vector3)b;
        Color x = (Color)a, y = (Color)b;
        return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
    }
}

public class GoTweenConfig
{
    internal struct Prop { public string name; public object value; public bool relative; }

    internal readonly List<Prop> props = new List<Prop>();
    internal Action<AbstractGoTween> complete;
    public GoEaseType easeType = GoEaseType.Linear;

    GoTweenConfig Add(string name, object value, bool isRelative)
    {
        props.Add(new Prop { name = name, value = value, relative = isRelative });
        return this;
    }

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) => Add("localScale", endValue, isRelative);
    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) => Add("localPosition", endValue, isRelative);
    public GoTweenConfig position(Vector3 endValue, bool isRelative = false) => Add("position", endValue, isRelative);
    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false) => Add(propertyName, endValue, isRelative);
    public GoTweenConfig setEaseType(GoEaseType easeType) { this.easeType = easeType; return this; }
    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { complete = onComplete; return this; }
}

public class Go
{
    public static GoTween to(object target, float duration, GoTweenConfig config) => new GoTween(target, duration, config);
}
