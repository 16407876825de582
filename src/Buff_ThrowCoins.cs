using UnityEngine;

/// <summary>
/// Throws value coins onto the runner's lane ahead, 3 metres apart from 10 metres on.
/// </summary>
public class Buff_ThrowCoins : Buff
{
    public Buff_ThrowCoins(int buffId)
        : base(buffId)
    {
    }

    protected override void OnStart()
    {
        base.OnStart();
        int coinId = ConfigItemDataMgr.Get(ItemDef.Types.SceneProp, ItemDef.SubTypes.GoldCoin).id;
        for (int i = 0; i < (int)value; ++i)
        {
            ConfigMapObjectData data = new ConfigMapObjectData();
            data.item_id = coinId;
            data.track = Player.Instance.curTrack + 1;
            data.z = Player.Instance.cachedTr.position.z + 10 + i * 3;
            Item.Create(data, LayerDefine.Instance.Items, delegate(Item coin) { });
        }
    }
}
