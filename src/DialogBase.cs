using UnityEngine;

/// <summary>
/// A part of a window built on one of its objects (panel), with Window's lookup helpers.
/// </summary>
public class DialogBase
{
    public GameObject panel;

    public DialogBase(GameObject go)
    {
        panel = go;
    }

    public virtual void Open()
    {
        panel.SetActive(true);
    }

    public virtual void Close()
    {
        panel.SetActive(false);
    }

    protected GameObject Find(string path)
    {
        return Utils.Find(panel, path);
    }

    protected T Find<T>(string path) where T : Component
    {
        return Utils.Find<T>(panel, path);
    }

    protected UIEventListener Register(GameObject go)
    {
        return go == null ? null : UIEventListener.Get(go);
    }
}
