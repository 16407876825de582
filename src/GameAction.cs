using System;

/// <summary>
/// Game-wide notices: item and stamina changes, and a tap on a main-menu button that opens a
/// sub window.
/// </summary>
public static class GameAction
{
    /// <summary>(item id, new count)</summary>
    public static Action<int, int> itemChangeAction;
    /// <summary>(stamina, tili_infinite)</summary>
    public static Action<int, int> tiliChangeAction;
    public static Action mainMenuSubWindowBtnClickAction;

    static GameAction()
    {
        Singleton.AddReset(delegate
        {
            itemChangeAction = null;
            tiliChangeAction = null;
            mainMenuSubWindowBtnClickAction = null;
        });
    }

    public static void CallItemChangeAction(int itemId, int num)
    {
        if (itemChangeAction != null)
            itemChangeAction(itemId, num);
    }

    public static void CallTiliChangeAction(int tili, int tiliInfinite)
    {
        if (tiliChangeAction != null)
            tiliChangeAction(tili, tiliInfinite);
    }

    public static void CallMainMenuSubWindowBtnClickAction()
    {
        if (mainMenuSubWindowBtnClickAction != null)
            mainMenuSubWindowBtnClickAction();
    }
}
