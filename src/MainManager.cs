using UnityEngine;

/// <summary>
/// Stand-in until the Menu issue: only the members its callers need.
/// </summary>
public class MainManager
{
    public void HideAllPlayer()
    {
        throw new System.NotImplementedException("Menu issue");
    }

    public void LoadPlayer(int playerId, System.Action<GameObject> onLoaded)
    {
        throw new System.NotImplementedException("Menu issue");
    }
}
