// Stand-in for the GoKit tween library: a tween finishes at once, the end values are set on the target and onComplete runs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// the easing is not used: a tween has no duration here
public enum GoEaseType { Linear, BackIn, BackOut, backIn, backOut, BackEaseIn, BackEaseOut, BACK_IN, BACK_OUT, OutBack, InOutBack }

public abstract class AbstractGoTween { }

public class GoTween : AbstractGoTween { }

public class GoTweenConfig
{
    internal readonly List<(string name, object value)> props = new List<(string, object)>();
    internal Action<AbstractGoTween> complete;

    GoTweenConfig Add(string name, object value)
    {
        props.Add((name, value));
        return this;
    }

    /// <summary>
    /// isRelative is ignored in these four methods, so the value is set as the end value, where
    /// GoKit would take it as an offset from the start value.
    /// </summary>
    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) => Add("localScale", endValue);
    public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) => Add("localPosition", endValue);
    public GoTweenConfig position(Vector3 endValue, bool isRelative = false) => Add("position", endValue);
    public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false) => Add(propertyName, endValue);
    public GoTweenConfig setEaseType(GoEaseType easeType) => this;
    public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { complete = onComplete; return this; }
}

public class Go
{
    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        var tween = new GoTween();
        foreach (var (name, value) in config.props)
        {
            PropertyInfo pi = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (pi == null) Debug.Log("GoKit: " + target.GetType().Name + " has no property " + name + ", skipped");
            else pi.SetValue(target, value);
        }
        config.complete?.Invoke(tween);
        return tween;
    }
}
