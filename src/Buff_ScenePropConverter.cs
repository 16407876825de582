using UnityEngine;

/// <summary>
/// While it lasts, the scene props other than coins that come within value metres ahead of the
/// runner turn into coins.
/// </summary>
public class Buff_ScenePropConverter : Buff
{
    public Buff_ScenePropConverter(int buffId)
        : base(buffId)
    {
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        float z = Player.Instance.cachedTr.position.z;
        LayerDefine.Instance.LoopItems(item =>
        {
            float d = item.cachedTr.position.z - z;
            if (d >= 0 && d <= value && IsConverted(ConfigItemDataMgr.Get(item.itemId)))
                Convert(item);
            return false;
        });
    }

    protected virtual bool IsConverted(ConfigItemData cid)
    {
        return cid.type == ItemDef.Types.SceneProp && cid.sub_type != ItemDef.SubTypes.GoldCoin;
    }

    /// <summary>
    /// A coin takes the item's place, under the same parent.
    /// </summary>
    protected virtual void Convert(Item item)
    {
        item.Remove();
        ConfigMapObjectData data = new ConfigMapObjectData();
        data.item_id = ConfigItemDataMgr.Get(ItemDef.Types.SceneProp, ItemDef.SubTypes.GoldCoin).id;
        data.track = item.track + 1;
        data.y = item.cachedTr.localPosition.y;
        data.z = item.cachedTr.localPosition.z;
        Item.Create(data, item.cachedTr.parent, delegate(Item coin) { });
    }
}
