// Stands in for NGUI's UISlider and UIInput, written for this project from their callers.
using UnityEngine;

/// <summary>A progress bar or slider; value 0..1.</summary>
public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>A text field. Its label shows what is typed: setting value sets label.text.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null)
                label.text = mValue;
        }
    }
}
