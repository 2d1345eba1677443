// Stand-in for the NGUI UI toolkit: tweeners (scale, alpha, color, rotation) driven in scaled time.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float duration = 1f;

    float mFactor;
    float mDirection = 1f;

    public void PlayForward()
    {
        // This stub restarts from zero, whereas NGUI's PlayForward continues from the current
        // factor and only ResetToBeginning rewinds it.
        mFactor = 0f;
        mDirection = 1f;
        Sample(0f);
        enabled = true;
    }

    public void ResetToBeginning()
    {
        mFactor = 0f;
        mDirection = 1f;
        Sample(0f);
    }

    protected void Update()
    {
        // No delay, animation curve or onFinished callback is applied here, though NGUI's tweener
        // supports all three.
        mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
        }
        if (style == Style.Once && mFactor >= 1f)
        {
            mFactor = 1f;
            Sample(1f);
            enabled = false;
            return;
        }
        Sample(Mathf.Clamp(mFactor, 0f, 1f));
    }

    protected static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * t;
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
    }

    protected abstract void Sample(float factor);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localEulerAngles = Lerp(from, to, factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Lerp(from, to, factor);
    }
}

public class TweenColor : UITweener
{
    public Color from = new Color(1f, 1f, 1f, 1f);
    public Color to = new Color(1f, 1f, 1f, 1f);

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.color = new Color(Lerp(from.r, to.r, factor), Lerp(from.g, to.g, factor),
                Lerp(from.b, to.b, factor), Lerp(from.a, to.a, factor));
        }
    }
}
