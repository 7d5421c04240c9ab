// Stand-in for the LeanTween library: colour tweens only, moved by the host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { easeInOutSine, easeOutSine }

public class LTDescr
{
    internal GameObject gameObject;
    internal Color from, to;
    internal float time, elapsed;
    internal bool pingPong;
    internal LeanTweenType ease;
    internal Action<Color> onUpdate;

    public LTDescr setOnUpdate(Action<Color> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }

    // The stand-in has no time scale.
    public LTDescr setIgnoreTimeScale(bool ignore) => this;
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        var tween = new LTDescr { gameObject = gameObject, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.gameObject == gameObject);

    internal static void Update(float deltaTime)
    {
        tweens.RemoveAll(t => t.gameObject == null || (!t.pingPong && t.elapsed >= t.time));
        foreach (LTDescr t in tweens.ToArray())
        {
            t.elapsed += deltaTime;
            float ratio = t.elapsed / t.time;
            ratio = t.pingPong ? 1f - Math.Abs(ratio % 2f - 1f) : Math.Min(ratio, 1f);
            // An unset ease works as easeInOutSine here, while LeanTween's default ease is linear.
            ratio = t.ease == LeanTweenType.easeOutSine ? MathF.Sin(MathF.PI * ratio / 2f) : (1f - MathF.Cos(MathF.PI * ratio)) / 2f;
            t.onUpdate?.Invoke(new Color(t.from.r + (t.to.r - t.from.r) * ratio, t.from.g + (t.to.g - t.from.g) * ratio,
                t.from.b + (t.to.b - t.from.b) * ratio, t.from.a + (t.to.a - t.from.a) * ratio));
        }
    }
}
