using System.Collections.Generic;

/// <summary>
/// The endless run: the start items and the blessing are used at the start, the pieces of the
/// constant infinite_piece_group run on without end, and the end opens KupaoResultWindow.
/// </summary>
public class KupaoModeInfinite : IKupaoMode
{
    public override Types type { get { return Types.Infinite; } }

    public virtual int pieceGroup { get { return ConfigConstantDataMgr.GetInt("infinite_piece_group"); } }

    /// <summary>
    /// Metres of pieces laid; 0 lays them without end.
    /// </summary>
    public virtual float length { get { return 0; } }

    public virtual void Start()
    {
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
