/// <summary>
/// Fade states; None, the first member, is the value a FadeStatus field holds by default.
/// </summary>
public enum FadeStatus
{
    None,
    FadeIn,
    FadeWaiting,
    FadeOut,
}
