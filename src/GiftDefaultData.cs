/// <summary>
/// GiftBagWindow's part here is only the type of its default gifts; the window itself is declared
/// in GiftBagWindow.cs (also partial).
/// </summary>
public partial class GiftBagWindow
{
    /// <summary>
    /// A gift bag that the game offers by itself: the gift window shows bundle BundleId (a
    /// ConfigGiftBagUIData id) once the main hero has reached level Open_lv, at most quota times a
    /// day (0: no limit). scenes are the places it is offered by default (see
    /// ConfigGiftDefaultDataMgr).
    /// </summary>
    public class GiftDefaultData
    {
        public int Id;
        public int BundleId;
        public int Open_lv;
        public int quota;
        public string[] scenes;
    }
}
