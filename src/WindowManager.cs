using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates, shows, updates and destroys the registered windows by their type name.
/// </summary>
public class WindowManager : Singleton<WindowManager>
{
    private Dictionary<string, Window> m_windows = new Dictionary<string, Window>();
    private List<Window> m_order = new List<Window>();

    /// <summary>
    /// Creates the window of that type name, puts its view ui/&lt;Bundle&gt; under the GUI root,
    /// keeps it hidden and starts it. A name already registered is left as it is.
    /// </summary>
    public void Register(string name)
    {
        if (m_windows.ContainsKey(name))
            return;

        Type type = typeof(WindowManager).Assembly.GetType(name);
        if (type == null || !typeof(Window).IsAssignableFrom(type) || type.IsAbstract)
        {
            Logger.Error("Unknown window type: {0}", name);
            return;
        }

        Window window = (Window)Activator.CreateInstance(type, true);
        m_windows.Add(name, window);
        m_order.Add(window);
        Load(window);
    }

    /// <summary>Instantiates the window's view under the GUI root, hidden, and starts it.</summary>
    private void Load(Window window)
    {
        GameObject prefab = Resources.Load("ui/" + window.Bundle) as GameObject;
        if (prefab == null)
        {
            Logger.Error("Window '{0}': view ui/{1} not found", window.Name, window.Bundle);
            return;
        }

        GameMgr mgr = SingletonMonoBehaviour<GameMgr>.Instance;
        GameObject go = UnityEngine.Object.Instantiate(prefab, mgr != null ? mgr.GUIRoot : null, false);
        go.name = window.Bundle;
        go.SetActive(false);
        window.Wnd = go;
        window.Start();
    }

    public void Active(string name, bool active)
    {
        Window window;
        if (!m_windows.TryGetValue(name, out window))
        {
            Logger.Error("Window '{0}' is not registered", name);
            return;
        }
        // A window whose view was destroyed gets it loaded again when it opens.
        if (active && window.Wnd == null)
            Load(window);
        window.Active(active);
    }

    public void UnregisterAndDestroy(string name)
    {
        Window window;
        if (!m_windows.TryGetValue(name, out window))
            return;

        m_windows.Remove(name);
        m_order.Remove(window);
        window.Destroy();
    }

    public void Update()
    {
        // A copy, since windows may register or unregister others while updating.
        Window[] windows = m_order.ToArray();
        for (int i = 0; i < windows.Length; ++i)
        {
            windows[i].Update();
        }
    }
}
