// Stands in for NGUI's tweens (UITweener, TweenPosition, TweenRotation, TweenAlpha), written for this project from their callers.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves a value from `from` to `to` over `duration` seconds of game time while enabled;
/// at the end it disables itself and runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;

    /// <summary>Back to factor 0 with the value at `from`; does not start or stop playing.</summary>
    public void ResetToBeginning()
    {
        mFactor = 0f;
        Sample(0f);
    }

    /// <summary>Plays from the current factor to 1.</summary>
    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        mFactor = duration > 0f ? Mathf.Min(1f, mFactor + Time.deltaTime / duration) : 1f;
        Sample(mFactor);
        if (mFactor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

/// <summary>Tweens transform.localRotation between two sets of euler angles.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
    }
}

/// <summary>Tweens the alpha of the widget on this object, else of its panel.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float f)
    {
        float a = Mathf.Lerp(from, to, f);
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = a;
            return;
        }
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.alpha = a;
    }
}
