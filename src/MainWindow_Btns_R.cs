using UnityEngine;

/// <summary>
/// Right-side panel whose only badge, the rank badge, is always hidden.
/// </summary>
public class MainWindow_Btns_R : DialogBase
{
    private GameObject BtnRank;
    private GameObject TanhouRank;

    public MainWindow_Btns_R(GameObject go) : base(go)
    {
        BtnRank = Find("BTN-Rank");
        TanhouRank = Find("BTN-Rank/tanhao");
    }

    public void Reflesh()
    {
        RefleshTaoHao();
    }

    private void RefleshTaoHao()
    {
        bool showRank = false;
        TanhouRank.SetActive(showRank);

    }
}
