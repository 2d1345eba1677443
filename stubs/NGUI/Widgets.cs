// Stand-in for the NGUI UI toolkit: rects, widgets, sprites, labels and panels.
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint rightAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
    [SerializeField] Color mColor = new Color(1f, 1f, 1f, 1f);

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    /// <summary>
    /// Empty in this stub; NGUI resizes the widget to fit its content.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }
}

public class UIPanel : UIRect
{
    public float baseWidth = 1280f;

    /// <summary>
    /// Fixed at baseWidth here; NGUI computes the width from the panel's clipping or the screen
    /// size.
    /// </summary>
    public float width
    {
        get { return baseWidth; }
    }
}
