using UnityEngine;

/// <summary>
/// Stand-in until the Results issue: only the members its callers need.
/// </summary>
public class CounsellorPanel : DialogBase
{
    public CounsellorPanel(GameObject go)
        : base(go)
    {
    }

    public void ShowCounsellorPanel(bool show)
    {
        throw new System.NotImplementedException("Results issue");
    }
}
