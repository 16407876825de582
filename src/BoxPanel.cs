using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chest got by a pass: it drops in, then the window's AfterBoxAni shows what it is.
/// </summary>
public class BoxPanel : DialogBase
{
    private UISprite box;
    private TweenPosition box_tween;
    private UILabel lb_reward;
    private ChestData chest;

    public BoxPanel(GameObject go)
        : base(go)
    {
        box = Find<UISprite>("box");
        box_tween = box.GetComponent<TweenPosition>();
        box_tween.onFinished.Add(new EventDelegate(SingletonWindow<LevelResultWindow>.Instance.AfterBoxAni));
        lb_reward = Find<UILabel>("lb_reward");
        panel.SetActive(false);
    }

    /// <summary>
    /// The last chest of the list is the one just added.
    /// </summary>
    public void ShowBoxAni(List<ChestData> chests)
    {
        chest = chests[chests.Count - 1];
        Open();
        lb_reward.gameObject.SetActive(false);
        box.spriteName = ConfigItemDataMgr.Get(chest.id).icon;
        box_tween.ResetToBeginning();
        box_tween.PlayForward();
    }

    public void ShowBoxReward()
    {
        lb_reward.gameObject.SetActive(true);
        lb_reward.text = ConfigItemDataMgr.Get(chest.id).name;
    }
}
