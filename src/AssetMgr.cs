using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads prefabs by name from effect/, item/ and character/, cached. An asynchronous load calls
/// back in the next frame; a missing prefab is logged and not called back.
/// </summary>
public class AssetMgr
{
    private Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();

    public void LoadEffect(string name, Action<GameObject> callback, bool async = true)
    {
        Load("effect/" + name, callback, async);
    }

    public void LoadItem(string name, Action<GameObject> callback, bool async = true)
    {
        Load("item/" + name, callback, async);
    }

    public void LoadCharacterSync(string name, Action<GameObject> callback)
    {
        Load("character/" + name, callback, false);
    }

    private void Load(string path, Action<GameObject> callback, bool async)
    {
        if (async)
        {
            CoroutineProvider.Instance.StartCoroutine(LoadLater(path, callback));
            return;
        }

        GameObject prefab;
        if (!m_prefabs.TryGetValue(path, out prefab))
        {
            prefab = Resources.Load(path) as GameObject;
            if (prefab == null)
            {
                Logger.Error("Asset '{0}' not found", path);
                return;
            }
            m_prefabs.Add(path, prefab);
        }

        if (callback != null)
            callback(prefab);
    }

    private IEnumerator LoadLater(string path, Action<GameObject> callback)
    {
        yield return null;
        Load(path, callback, false);
    }
}
