using System;
using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
    [Flags]
    public enum FormatTimeFlags
    {
        Hour = 1,
        Minute = 2,
        Second = 4,
        All = Hour | Minute | Second,
    }

    /// <summary>
    /// Hands out the given values in a random order, each once, then starts a new order.
    /// </summary>
    public class RndSequences<T>
    {
        private T[] m_values;
        private int m_next;

        public RndSequences(T[] values)
        {
            m_values = (T[])values.Clone();
            m_next = m_values.Length;
        }

        public T Gen()
        {
            if (m_next >= m_values.Length)
            {
                for (int i = m_values.Length - 1; i > 0; --i)
                {
                    int j = Rnd(0, i + 1);
                    T tmp = m_values[i];
                    m_values[i] = m_values[j];
                    m_values[j] = tmp;
                }
                m_next = 0;
            }
            return m_values[m_next++];
        }
    }

    /// <summary>The object at path under go; an empty path gives go itself.</summary>
    public static GameObject Find(GameObject go, string path)
    {
        if (go == null)
            return null;
        Transform t = Find(go.transform, path);
        return t == null ? null : t.gameObject;
    }

    public static Transform Find(Transform t, string path)
    {
        if (t == null || string.IsNullOrEmpty(path))
            return t;
        return t.Find(path);
    }

    public static T Find<T>(GameObject go, string path) where T : Component
    {
        GameObject found = Find(go, path);
        return found == null ? null : found.GetComponent<T>();
    }

    public static T Find<T>(Transform t, string path) where T : Component
    {
        Transform found = Find(t, path);
        return found == null ? null : found.GetComponent<T>();
    }

    /// <summary>
    /// A copy of the window's hidden row template AnchorCenter/Item, named name, its label "name"
    /// showing text; a click on its child btn ("": the row itself) calls onClick.
    /// </summary>
    public static GameObject AddRow(GameObject wnd, string name, string text, string btn, UIEventListener.VoidDelegate onClick)
    {
        GameObject template = Find(wnd, "AnchorCenter/Item");
        template.SetActive(false);
        GameObject row = Instantiate(template, template.transform.parent);
        row.name = name;
        row.SetActive(true);
        Find<UILabel>(row, "name").text = text;
        UIEventListener.Get(Find(row, btn)).onClick = onClick;
        return row;
    }

    /// <summary>A copy of prefab under parent (null: the scene root).</summary>
    public static GameObject Instantiate(GameObject prefab, Transform parent, bool instantiateInWorldSpace = false)
    {
        return UnityEngine.Object.Instantiate(prefab, parent, instantiateInWorldSpace);
    }

    public static T FindComponentInThisOrChildren<T>(Transform t) where T : Component
    {
        return t.GetComponentInChildren<T>(true);
    }

    /// <summary>"hh:mm:ss" with the parts the flags name; negative times show as 0.</summary>
    public static string FormatTime(int seconds, FormatTimeFlags flags)
    {
        seconds = Math.Max(seconds, 0);
        List<string> parts = new List<string>();
        int rest = seconds;
        if ((flags & FormatTimeFlags.Hour) != 0)
        {
            parts.Add((rest / 3600).ToString("00"));
            rest %= 3600;
        }
        if ((flags & FormatTimeFlags.Minute) != 0)
        {
            parts.Add((rest / 60).ToString("00"));
            rest %= 60;
        }
        if ((flags & FormatTimeFlags.Second) != 0)
        {
            parts.Add(rest.ToString("00"));
        }
        return string.Join(":", parts);
    }

    public static bool IsNullOrWhiteSpace(string s)
    {
        return string.IsNullOrWhiteSpace(s);
    }

    /// <summary>Loads the effect at position; it destroys itself after 2 seconds.</summary>
    public static void LoadAutoFreeEffect1(string name, Vector3 position)
    {
        if (string.IsNullOrEmpty(name))
            return;
        Singleton<AssetMgr>.Instance.LoadEffect(name, delegate(GameObject prefab)
        {
            GameObject go = Instantiate(prefab, null);
            go.transform.position = position;
            go.SafeGetComponent<AutoDestroy>().delayTime = 2f;
        });
    }

    /// <summary>Shows the effect and restarts its particles, or hides it.</summary>
    public static void PlayEffect(GameObject go, bool play)
    {
        if (go == null)
            return;
        go.SetActive(play);
        if (!play)
            return;
        ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < pss.Length; ++i)
        {
            pss[i].Stop();
            pss[i].Play();
        }
    }

    /// <summary>From min up to but not including max.</summary>
    public static int Rnd(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    public static void SafeDestroy(ref GameObject go)
    {
        if (go != null)
            UnityEngine.Object.Destroy(go);
        go = null;
    }

    /// <summary>The component of type T on go, added if it has none.</summary>
    public static T SafeGetComponent<T>(this GameObject go) where T : Component
    {
        T c = go.GetComponent<T>();
        if (c == null)
            c = go.AddComponent<T>();
        return c;
    }

    /// <summary>Adds n to the depth of every UIPanel under go, inactive ones included.</summary>
    public static void SetNGUIPanelDepth(GameObject go, int n)
    {
        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
        for (int i = 0; i < panels.Length; ++i)
        {
            panels[i].depth += n;
        }
    }

    public static int UnixNowTicksInSecond()
    {
        return (int)Clock.Instance.ClientSeconds;
    }
}
