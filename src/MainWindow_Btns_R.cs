/*
 * Finds the rank button and its badge child under the given panel; each Reflesh hides that badge,
 * since showRank is fixed at false.
 */
using UnityEngine;

public class MainWindow_Btns_R : DialogBase
{
    private GameObject BtnRank;
    private GameObject TanhaoRank;

    public MainWindow_Btns_R(GameObject go) : base(go)
    {
        BtnRank = Find("BTN-Rank");
        TanhaoRank = Find("BTN-Rank/tanhao");
    }

    public void Reflesh()
    {
        RefleshTanhao();
    }

    private void RefleshTanhao()
    {
        bool showRank = false;
        TanhaoRank.SetActive(showRank);

    }
}
