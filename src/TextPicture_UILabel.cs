/// <summary>
/// Inline pictures in label text.
/// </summary>
public static class TextPicture_UILabel
{
    /// <summary>
    /// Appends the inline picture of the item, e.g. "[item=2]" for gold.
    /// </summary>
    public static void ReplaceItemId(int itemId, ref string text)
    {
        text += "[item=" + itemId + "]";
    }
}
