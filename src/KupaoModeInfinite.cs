using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The endless run: the start items and the blessing are used at the start, the pieces of the
/// constant infinite_piece_group run on without end, and the end opens KupaoResultWindow.
/// </summary>
public class KupaoModeInfinite : IKupaoMode
{
    private TransmitTypes m_stage;
    private float m_returnZ;

    public override Types type { get { return Types.Infinite; } }

    public virtual int pieceGroup { get { return ConfigConstantDataMgr.GetInt("infinite_piece_group"); } }

    /// <summary>
    /// Metres of pieces laid; 0 lays them without end.
    /// </summary>
    public virtual float length { get { return 0; } }

    public virtual void Start()
    {
        Skyboxes.Instance.ActiveSkybox("Skybox_city");
        // ItemDef.Use refuses an item that is not in stock.
        foreach (KeyValuePair<int, bool> pair in ItemShopDataMgr.InfiniteStartUsingItemDict)
        {
            if (pair.Value)
                ItemDef.Use(pair.Key);
        }

        if (GameData.globalData.bless_infinite != 0)
        {
            Player.Instance.AddBuff(GameData.globalData.bless_infinite);
            GameData.globalData.bless_infinite = 0;
        }
    }

    /// <summary>
    /// Moves the run to the stage transmit names once it changes.
    /// </summary>
    public void Update()
    {
        if (transmit != m_stage)
        {
            m_stage = transmit;
            CoroutineProvider.Instance.StartCoroutine(Transmit(transmit));
        }
    }

    /// <summary>
    /// After a second of transition the runner leaves for the start of the boss stage, or comes
    /// back where it left the normal one, and only the stage it is on shows.
    /// </summary>
    private IEnumerator Transmit(TransmitTypes to)
    {
        SingletonWindow<HUDWindow>.Instance.isTransition = true;
        yield return new WaitForSeconds(1);
        Transform tr = Player.Instance.cachedTr;
        float z = m_returnZ;
        if (to == TransmitTypes.Boss)
        {
            m_returnZ = tr.position.z;
            z = BossController.Instance.transform.position.z;
        }
        tr.position = new Vector3(tr.position.x, tr.position.y, z);
        SceneController.Types shown = to == TransmitTypes.Boss ? SceneController.Types.Boss : SceneController.Types.Normal;
        foreach (SceneController stage in LayerDefine.Instance.GetComponentsInChildren<SceneController>())
            stage.Show(stage.type == shown);
        SingletonWindow<HUDWindow>.Instance.isTransition = false;
    }

    public virtual void OnPieceLeave(PieceController owner)
    {
    }

    /// <summary>
    /// The run ends: the HUD goes and the mode's result window opens.
    /// </summary>
    public virtual void Over()
    {
        SingletonWindow<HUDWindow>.Instance.Close();
        SingletonWindow<KupaoResultWindow>.Instance.Open();
    }

    public void ReviveContinuePlay()
    {
        Player.Instance.Revive();
        SingletonWindow<HUDWindow>.Instance.reviveDlg.Show(false);
    }
}
