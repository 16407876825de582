using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stand-in until the Results issue: only the members its callers need.
/// </summary>
public class BoxPanel : DialogBase
{
    public BoxPanel(GameObject go)
        : base(go)
    {
    }

    public void ShowBoxAni(List<ChestData> chests)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void ShowBoxReward()
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void Display()
    {
        throw new System.NotImplementedException("Results issue");
    }
}
