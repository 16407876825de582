/*
 * Window base whose constructor stores the newly built object as the shared Instance; Open and
 * Close ask the WindowManager to show or hide it by its type name.
 */
using UnityEngine;

/*
 * 请勿使用new创建SingletonWindow的派生类实例，使用唯一的Instance
 * 
 */
public class SingletonWindow<T> : Window
    where T : Window
{
    protected static T ms_instance = null;

    public static T Instance
    {
        get
        {
            return ms_instance;
        }
    }

    protected SingletonWindow(WindowDef.LayerType layer)
        :base(layer)
    {
        ms_instance = this as T;
    }

    protected override void OnDestroy()
    {
        // Cleared before base cleanup so Instance reads null once destroyed.
        ms_instance = null;
        base.OnDestroy();
    }

    public virtual void Open()
    {
        WindowManager.Instance.Active(m_name, true);
    }

    public virtual void Close()
    {
        WindowManager.Instance.Active(m_name, false);
    }
}
