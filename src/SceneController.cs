using UnityEngine;

/// <summary>
/// A stage of the run with a piece controller per piece group; with no groups set in the view, the
/// one group and length of the current mode, laid at start.
/// </summary>
public class SceneController : MonoBehaviour
{
    public enum Types
    {
        Normal,
        Boss,
    }

    [SerializeField] int[] m_groups = new int[0];

    protected PieceController[] controllers;

    public virtual Types type { get { return Types.Normal; } }

    protected virtual void Awake()
    {
        if (m_groups.Length == 0)
        {
            KupaoModeInfinite mode = Module<KupaoModeMgr>.Instance.To<KupaoModeInfinite>();
            controllers = new PieceController[] { new PieceController(mode.pieceGroup, transform, mode.length) };
            return;
        }

        controllers = new PieceController[m_groups.Length];
        for (int i = 0; i < m_groups.Length; ++i)
        {
            controllers[i] = new PieceController(m_groups[i], transform, 0);
        }
    }

    protected virtual void Start()
    {
        if (type == Types.Normal)
            controllers[0].Create();
    }

    protected virtual void Update()
    {
        for (int i = 0; i < controllers.Length; ++i)
        {
            controllers[i].Update();
        }
    }

    public void Show(bool show)
    {
        OnShow(show);
    }

    protected virtual void OnShow(bool show)
    {
        for (int i = 0; i < controllers.Length; ++i)
        {
            controllers[i].Show(show);
        }
    }

    /// <summary>
    /// Removes the effects the stage has spawned.
    /// </summary>
    protected void ClearDynamicObjects()
    {
        Transform effects = LayerDefine.Instance.Effects;
        for (int i = 0; i < effects.childCount; ++i)
        {
            Destroy(effects.GetChild(i).gameObject);
        }
    }
}
