// Small working replacement for DOTween (DG.Tweening), written for this project: a tween runs from the value
// at its start to its end value over its duration with its ease, advanced every engine frame, and calls its
// OnComplete once when it ends. Only the shortcuts the project's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening;

public delegate void TweenCallback();

public enum Ease
{
    OutQuad,
    InOutQuad
}

public enum RotateMode
{
    Fast
}

public class Tween
{
    internal static readonly List<Tween> all = new List<Tween>();
    readonly float duration;
    readonly Action<float> apply;
    float elapsed;
    Ease ease = Ease.OutQuad;
    TweenCallback onComplete;

    internal Tween(float duration, Action<float> apply)
    {
        this.duration = duration;
        this.apply = apply;
        all.Add(this);
    }

    public Tween SetEase(Ease ease)
    {
        this.ease = ease;
        return this;
    }

    public Tween OnComplete(TweenCallback action)
    {
        onComplete = action;
        return this;
    }

    internal static void StepAll(float dt)
    {
        foreach (Tween tween in all.ToList())
        {
            tween.elapsed += dt;
            float t = tween.duration > 0 ? Math.Min(tween.elapsed / tween.duration, 1) : 1;
            tween.apply(tween.ease == Ease.InOutQuad ? (t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t)) : 1 - (1 - t) * (1 - t));
            if (t < 1) continue;
            all.Remove(tween);
            tween.onComplete?.Invoke();
        }
    }
}

public static class TweenShortcuts
{
    static float Lerp(float a, float b, float t) => a + (b - a) * t;

    static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));

    static Tween To(Color from, Color to, float duration, Action<Color> set) =>
        new Tween(duration, t => set(new Color(Lerp(from.r, to.r, t), Lerp(from.g, to.g, t), Lerp(from.b, to.b, t), Lerp(from.a, to.a, t))));

    static Tween To(float from, float to, float duration, Action<float> set) => new Tween(duration, t => set(Lerp(from, to, t)));

    // The short way round: the end angle is moved by whole turns to within 180 degrees of the start.
    static float Near(float from, float to) => from + ((to - from) % 360 + 540) % 360 - 180;

    public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
    {
        Vector3 from = target.position;
        return new Tween(duration, t => target.position = Lerp(from, endValue, t));
    }

    public static Tween DOMoveX(this Transform target, float endValue, float duration) =>
        To(target.position.x, endValue, duration, x => target.position = new Vector3(x, target.position.y, target.position.z));

    public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
    {
        Vector3 from = target.rotation;
        Vector3 to = new Vector3(Near(from.x, endValue.x), Near(from.y, endValue.y), Near(from.z, endValue.z));
        return new Tween(duration, t => target.rotation = Lerp(from, to, t));
    }

    public static Tween DOColor(this SpriteRenderer target, Color endValue, float duration) => To(target.color, endValue, duration, c => target.color = c);

    public static Tween DOColor(this Image target, Color endValue, float duration) => To(target.color, endValue, duration, c => target.color = c);

    public static Tween DOColor(this RawImage target, Color endValue, float duration) => To(target.color, endValue, duration, c => target.color = c);

    public static Tween DOColor(this TextMeshProUGUI target, Color endValue, float duration) => To(target.color, endValue, duration, c => target.color = c);

    public static Tween DOFade(this AudioSource target, float endValue, float duration) => To(target.volume, endValue, duration, v => target.volume = v);

    public static Tween DOOrthoSize(this Camera target, float endValue, float duration) =>
        To(target.orthographicSize, endValue, duration, s => target.orthographicSize = s);
}
