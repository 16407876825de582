using UnityEngine;

/// <summary>
/// The counsellor shown on the result's background once the result is settled.
/// </summary>
public class CounsellorPanel : DialogBase
{
    public CounsellorPanel(GameObject go)
        : base(go)
    {
    }

    public void ShowCounsellorPanel(bool show)
    {
        panel.SetActive(show);
    }
}
