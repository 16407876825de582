/*
 * Fills one reward slot of the star reward window from an ItemData, looking its id up first as an
 * item and then as a player character. The constructor finds the slot's child widgets by name and
 * fills them, and Destroy removes the slot object.
 */
using UnityEngine;

public class StarRewardItem
{
    public GameObject mGO;
    UISprite icon;
    UILabel lbName;
    UILabel lbNum;
    ItemData m_data;
    UITexture itemBG;
    UISprite petInfor;

    public StarRewardItem(GameObject go, ItemData data)
    {
        mGO = go;
        m_data = data;

        icon = mGO.transform.Find("icon").GetComponent<UISprite>();
        lbName = mGO.transform.Find("name").GetComponent<UILabel>();
        lbNum = mGO.transform.Find("num").GetComponent<UILabel>();

        itemBG = mGO.transform.Find("ItemBG").GetComponent<UITexture>();
        petInfor = mGO.transform.Find("PetInfor").GetComponent<UISprite>();

        Init();
    }

    void Init()
    {
        itemBG.gameObject.SetActive(false);
        petInfor.gameObject.SetActive(false);
        ConfigItemData itemData = ConfigItemDataMgr.Get(m_data.id);

        // If the id is neither an item nor a player, the icon and name keep the template's values.
        // The count is shown in every case. The ItemBG frame appears only for player rewards, and
        // PetInfor stays hidden.
        if (itemData != null)
        {
            icon.spriteName = itemData.icon;
            lbName.text = itemData.name;
        }
        else if (ConfigPlayerDataMgr.IsPlayer(m_data.id))
        {
            ConfigPlayerData data = ConfigPlayerDataMgr.Get(m_data.id);
            icon.spriteName = data.icon;
            lbName.text = data.name;
            itemBG.gameObject.SetActive(true);
        }

        lbNum.text = m_data.num.ToString();
    }

    public void Destroy()
    {
        Utils.SafeDestroy(ref mGO);
    }
}
