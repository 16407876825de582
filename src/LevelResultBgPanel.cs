using UnityEngine;

/// <summary>
/// The result's background: the pass or fail title, the dungeon's stars and the bottom buttons.
/// </summary>
public class LevelResultBgPanel : DialogBase
{
    private UISprite spr_title;
    private GameObject[] stars = new GameObject[3];
    private GameObject btn_back;
    private GameObject btn_restart;
    private GameObject btn_strong;
    private UILabel lb_strong;

    public LevelResultBgPanel(GameObject go)
        : base(go)
    {
        spr_title = Find<UISprite>("spr_title");
        for (int i = 0; i < 3; i++)
        {
            stars[i] = Find(string.Format("star_{0}", i + 1));
        }
        btn_back = Find("BTN_Back");
        btn_restart = Find("BTN_Restart");
        btn_strong = Find("BTN_Strong");
        lb_strong = Find<UILabel>("BTN_Strong/Label");
    }

    public void ShowBg()
    {
        spr_title.gameObject.SetActive(false);
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(false);
        }
        btn_back.SetActive(false);
        btn_restart.SetActive(false);
        btn_strong.SetActive(false);
    }

    public void ShowPassOrFail(bool pass)
    {
        spr_title.gameObject.SetActive(true);
        spr_title.spriteName = pass ? "title_pass" : "title_fail";
        RefreshStarNum();
        SingletonWindow<LevelResultWindow>.Instance.PlayEffect(pass);
    }

    /// <summary>
    /// Back and the map button always; the double gold by ad after a pass, while it is allowed and an
    /// ad is ready.
    /// </summary>
    public void ShowBtn(bool pass)
    {
        btn_back.SetActive(true);
        btn_strong.SetActive(true);
        btn_restart.SetActive(pass && GameData.globalData.CanAdForDoubleGold(IKupaoMode.Types.Task) && PluginRequest.Instance.IsAdsReady());
        RefreshStrongLabel();
    }

    public void RefreshStarNum()
    {
        int star = SingletonWindow<LevelResultWindow>.Instance.CurDungeonStar;
        for (int i = 0; i < 3; i++)
        {
            stars[i].SetActive(i < star);
        }
    }

    public void RefreshStrongLabel()
    {
        lb_strong.text = SingletonWindow<LevelResultWindow>.Instance.CurDungeonStar > 0 ? "下一关" : "再次挑战";
    }
}
