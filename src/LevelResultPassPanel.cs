using UnityEngine;

/// <summary>
/// Stand-in until the Results issue: only the members its callers need.
/// </summary>
public class LevelResultPassPanel : DialogBase
{
    public LevelResultPassPanel(GameObject go)
        : base(go)
    {
    }

    public void RefreshScore(string score)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshScoreAdd(float scoreAdd)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshGoldNum(string gold)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshGoldAdd(float goldAdd)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshExp(int exp)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshLastHighScore(int score)
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshFirstPassReward()
    {
        throw new System.NotImplementedException("Results issue");
    }

    public void RefreshRewardLists()
    {
        throw new System.NotImplementedException("Results issue");
    }
}
