// Stand-in for NGUI: UITweener and the position, scale, alpha and color tweens.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Always plays once and stops at the end; NGUI's tweens also offer a start delay, loop and
/// ping-pong styles and an animation curve, none of which exist here.
/// </summary>
public abstract class UITweener : MonoBehaviour {
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public Method method;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public float tweenFactor;
    bool bForward = true;

    // unscaled time, as NGUI's
    protected void Update() {
        float d = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        tweenFactor = Mathf.Clamp01(tweenFactor + (bForward ? d : -d));
        bool bEnd = bForward ? tweenFactor >= 1f : tweenFactor <= 0f;
        Sample(bEnd);
        if(bEnd) {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void PlayForward() {
        Play(true);
    }

    public void PlayReverse() {
        Play(false);
    }

    public void Play(bool forward) {
        bForward = forward;
        enabled = true;
    }

    public void ResetToBeginning() {
        tweenFactor = bForward ? 0f : 1f;
        Sample(false);
    }

    public void SetOnFinished(EventDelegate.Callback call) {
        EventDelegate.Set(onFinished, call);
    }

    void Sample(bool bEnd) {
        float f = tweenFactor;
        switch(method) {
            case Method.EaseIn: f = 1f - Mathf.Cos(f * Mathf.PI / 2f); break;
            case Method.EaseOut: f = Mathf.Sin(f * Mathf.PI / 2f); break;
            case Method.EaseInOut: f = (1f - Mathf.Cos(f * Mathf.PI)) / 2f; break;
            case Method.BounceIn: f = Bounce(f); break;
            case Method.BounceOut: f = 1f - Bounce(1f - f); break;
        }
        OnUpdate(f, bEnd);
    }

    // rises to 1 with three shrinking hops on the way
    static float Bounce(float x) {
        if(x < 0.4f) return x * x / 0.16f;
        if(x < 0.7f) { x -= 0.55f; return 1f - 0.25f * (1f - x * x / 0.0225f); }
        if(x < 0.9f) { x -= 0.8f; return 1f - 0.0625f * (1f - x * x / 0.01f); }
        x -= 0.95f;
        return 1f - 0.015625f * (1f - x * x / 0.0025f);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener {
    public Vector3 from, to;

    protected override void OnUpdate(float factor, bool isFinished) {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenScale : UITweener {
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenAlpha : UITweener {
    public float from = 1f, to = 1f;
    float Alpha = 1f;

    public float value {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.alpha : Alpha; }
        set { Alpha = value; UIWidget w = GetComponent<UIWidget>(); if(w != null) w.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) {
        value = Mathf.Lerp(from, to, factor);
    }
}

public class TweenColor : UITweener {
    public Color from = Color.white, to = Color.white;
    Color MyColor = Color.white;

    public Color value {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : MyColor; }
        set { MyColor = value; UIWidget w = GetComponent<UIWidget>(); if(w != null) w.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) {
        value = Color.Lerp(from, to, factor);
    }
}
