using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main city (scene/MainCity: the roles the hero models stand under, the named cameras) and
/// the hero models (character/city_&lt;hero id&gt;), loaded once per city visit and cached.
/// </summary>
public class MainManager
{
    private GameObject m_city;
    private Dictionary<int, GameObject> m_players = new Dictionary<int, GameObject>();

    public void LoadCity()
    {
        m_city = Utils.Instantiate(Resources.Load("scene/MainCity") as GameObject, null);
        m_players.Clear();
    }

    public void UnloadCity()
    {
        UnityEngine.Object.Destroy(m_city);
    }

    /// <summary>Activates the camera of that name under cameras and deactivates the others.</summary>
    public void SetCamera(string cameraName)
    {
        Transform cameras = m_city.transform.Find("cameras");
        for (int i = 0; i < cameras.childCount; ++i)
        {
            cameras.GetChild(i).gameObject.SetActive(cameras.GetChild(i).name == cameraName);
        }
    }

    public void HideAllPlayer()
    {
        foreach (GameObject go in m_players.Values)
        {
            go.SetActive(false);
        }
    }

    public void LoadPlayer(int playerId, Action<GameObject> onLoaded)
    {
        GameObject go;
        if (m_players.TryGetValue(playerId, out go))
        {
            onLoaded(go);
            return;
        }
        Singleton<AssetMgr>.Instance.LoadCharacterSync("city_" + playerId, (prefab) =>
        {
            go = Utils.Instantiate(prefab, m_city.transform.Find("roles"));
            m_players[playerId] = go;
            onLoaded(go);
        });
    }
}
