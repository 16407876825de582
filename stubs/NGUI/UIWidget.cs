// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture, UIFont), written for this project from their callers.
using UnityEngine;

/// <summary>A drawn rectangle: keeps its color (alpha in color.a) and size; nothing is drawn.</summary>
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    /// <summary>Nothing is drawn, so there is no pixel size to match.</summary>
    public virtual void MakePixelPerfect()
    {
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public UIFont bitmapFont;
}

/// <summary>An atlas sprite, named by spriteName; fillAmount 0..1 for filled sprites.</summary>
public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

/// <summary>A widget showing a whole texture; fillAmount 0..1 for filled textures.</summary>
public class UITexture : UIWidget
{
    public Texture mainTexture;
    public float fillAmount = 1f;
}

public class UIFont : MonoBehaviour
{
}
