/*
 * Wraps one NGUI window object with a lifecycle: once its GameObject is assigned through Wnd,
 * Start finds the UIPanel, marks the window ready and applies its layer depth. After that, Active
 * shows or hides it, and Update drives OnUpdate while it is shown. Subclasses override the
 * OnStart, OnActive, OnUpdate and OnDestroy hooks, and Destroy tears the object down and resets
 * the state. The remaining helpers look up child widgets by path and set their values, skipping
 * any path that is not found.
 */
using UnityEngine;
using System.Collections;

public class Window
{
    protected GameObject m_wnd = null;
	private UIPanel m_panel;
	protected bool m_isActive = false;
    private bool m_done = false;
    protected string m_name = string.Empty;
    private WindowDef.LayerType m_layer = WindowDef.LayerType.Menu1;

    public Window(WindowDef.LayerType layer)
    {
        // Named after the runtime type, so a subclass's name is its class name, which
        // SingletonWindow passes to the WindowManager.
        m_name = GetType().Name;
        m_layer = layer;
    }

    public GameObject Wnd
    {
        get { return m_wnd; }
		set { m_wnd = value; }
    }

    public string Name
    {
        get { return m_name; }
    }

    public bool Done
    {
        get { return m_done; }
    }

    protected bool IsActive
    {
		get { return m_isActive; }
		set { m_isActive = value; }
    }

    public virtual bool IsOpened
    {
        // Requires both a live GameObject and the shown flag.
        get { return m_wnd != null && IsActive; }
    }

    public virtual string Bundle
    {
        get { return string.Empty; }
    }

    protected virtual void OnStart()
    {
        // Applies the layer depth; an override that skips the base leaves it unset.
        SetLayer();
    }

    protected virtual void OnActive(bool active)
    {
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    public void Start()
    {
        if (m_wnd == null)
            return;

		m_panel = m_wnd.GetComponent<UIPanel>();
		if (m_panel == null)
        {
            Logger.Error("Window '{0}' not have UIPanel component", m_name);
        }

        // Set even when the UIPanel is missing, but Invoke still needs m_panel.
        m_done = true;
        OnStart();
    }

    public void DestroyWnd()
    {
        if (m_wnd != null)
        {
            GameObject.Destroy(m_wnd);
            m_wnd = null;
            // Releases assets no longer referenced now that the window object is gone.
            Resources.UnloadUnusedAssets();
        }
    }

    public void Destroy()
    {
        // Runs before DestroyWnd so subclasses can still reach m_wnd while cleaning up.
        OnDestroy();
        DestroyWnd();
        m_name = string.Empty;
        // Until Start runs again, Active and Update are ignored, and the next Active(true) shows it.
        m_done = false;
        m_isActive = false;
        m_layer = WindowDef.LayerType.Menu1;
    }

	public void SetActive(bool active) {
		if (active) {
			m_wnd.SetActive(true);
		} else {
			m_wnd.SetActive(false);
		}
		IsActive = active;
	}

    public void Active(bool active)
    {
        if (m_wnd == null)
            return;

        // Repeating the current state does nothing, so OnActive fires only on a real change.
        if (IsActive == active || !m_done)
            return;

        SetActive(active);
        OnActive(active);
    }

    public void Update()
    {
        if (m_wnd == null )
            return;

        if (!IsActive || !m_done)
            return;

        OnUpdate();
    }

    public void SetLayer()
    {
        SetLayer((int)m_layer);
    }

    public void SetLayer(int layer)
    {
        if (m_wnd == null)
        {
            Logger.Error("m_wnd cant be null!");
            return;
        }
        // Hands the value to Utils.SetNGUIPanelDepth for this window's object.
        Utils.SetNGUIPanelDepth(m_wnd, layer);
    }

    public void ChangeToLayer(WindowDef.LayerType layer)
    {
        // Passes the difference between the new and old layer values, e.g. moving from 100 to 300
        // passes 200, then remembers the new layer.
        SetLayer((int)layer - (int)m_layer);
        m_layer = layer;
    }

    #region utils

    public IEnumerator StartCoroutine(IEnumerator routine)
    {
        CoroutineProvider.Instance.StartCoroutine(routine);
        // Returned so the caller can keep it and later pass it to StopCoroutine.
        return routine;
    }

    public void StopCoroutine(IEnumerator routine)
    {
        CoroutineProvider.Instance.StopCoroutine(routine);
    }

    public void Invoke(string methodName, float time)
    {
        // Runs the named method after time seconds through the panel's MonoBehaviour.Invoke.
        m_panel.Invoke(methodName, time);
    }

    protected GameObject Find(string path)
    {
        return Utils.Find(m_wnd, path);
    }

    protected T Find<T>(string path) where T : MonoBehaviour
    {
        return Utils.Find<T>(m_wnd, path);
    }

    protected UIEventListener Register(string path)
    {
        GameObject go = Utils.Find(m_wnd, path);
        if (go == null)
        {
            return null;
        }

        // Returns the NGUI event listener on the object, adding one if it has none.
        return UIEventListener.Get(go);
    }

    protected UIEventListener Register(GameObject go)
    {
        if (go == null)
        {
            return null;
        }

        return UIEventListener.Get(go);
    }

    protected void SetUILabel(string path, string text)
    {
        UILabel comp = Find<UILabel>(path);
        if (comp != null)
        {
            comp.text = text;
        }
    }

    protected void SetUISprite(string path, string img, bool makePixelPerfect = false)
    {
        UISprite comp = Find<UISprite>(path);
        if (comp != null)
        {
            comp.spriteName = img;
            if (makePixelPerfect)
            {
                comp.MakePixelPerfect();
            }
        }
    }

    protected void SetUISpriteFillAmount(string path, float amount)
    {
        UISprite comp = Find<UISprite>(path);
        if (comp != null)
        {
            comp.fillAmount = amount;
        }
    }

    protected void SetUISlider(string path, float value)
    {
        UISlider comp = Find<UISlider>(path);
        if (comp != null)
        {
            comp.value = value;
        }
    }

    protected void SetUIInput(string path, string text)
    {
        UIInput comp = Find<UIInput>(path);
        if (comp != null)
        {
            comp.value = text;
        }
    }

    /// <summary>
    /// Formats with string.Format before setting the input's value.
    /// </summary>
    protected void SetUIInput(string path, string format, params object[] args)
    {
        SetUIInput(path, string.Format(format, args));
    }
    #endregion
}
