using UnityEngine;

/// <summary>
/// Stand-in until the Results issue: only the members its callers need.
/// </summary>
public class LevelResultBgPanel : DialogBase
{
    public LevelResultBgPanel(GameObject go)
        : base(go)
    {
    }

    public void ShowBg()
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void ShowBtn(bool show)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void ShowPassOrFail(bool pass)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshStarNum()
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshStrongLabel()
    {
        throw new System.NotImplementedException("Results issue");
    }
}
