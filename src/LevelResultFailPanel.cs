using UnityEngine;

/// <summary>
/// Stand-in until the Results issue: only the members its callers need.
/// </summary>
public class LevelResultFailPanel : DialogBase
{
    public LevelResultFailPanel(GameObject go)
        : base(go)
    {
    }

    public void RefreshTaskData(int gold)
    {
        throw new System.NotImplementedException("Results issue");
    }
}
