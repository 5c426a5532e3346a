// Small working replacement for GoKit's tweens, as the scripts call them: Go.to(target, duration, config)
// with GoTweenConfig.colorProp tweens the target's colour property to the end value, frame by frame.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GoTweenConfig
{
    internal string propertyName;
    internal Color endValue;

    public GoTweenConfig colorProp(string propertyName, Color endValue)
    {
        this.propertyName = propertyName;
        this.endValue = endValue;
        return this;
    }
}

public class Go : MonoBehaviour
{
    class Tween { public object target; public PropertyInfo property; public Color from, to; public float start, duration; }

    static Go instance;
    readonly List<Tween> tweens = new List<Tween>();

    /// <summary>
    /// Returns nothing, unlike GoKit's Go.to, which returns the GoTween it starts; the change here
    /// is always linear.
    /// </summary>
    public static void to(object target, float duration, GoTweenConfig config)
    {
        if (instance == null)
            instance = new GameObject("GoKit").AddComponent<Go>();
        PropertyInfo property = target.GetType().GetProperty(config.propertyName);
        instance.tweens.Add(new Tween { target = target, property = property, from = (Color)property.GetValue(target), to = config.endValue, start = Time.time, duration = duration });
    }

    void Update()
    {
        foreach (Tween t in tweens.ToArray())
        {
            float done = Mathf.Min(1, (Time.time - t.start) / t.duration);
            if (!(t.target is Object) || (Object)t.target)
                t.property.SetValue(t.target, Color.Lerp(t.from, t.to, done));
            if (done >= 1) tweens.Remove(t);
        }
    }
}
