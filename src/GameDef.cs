/// <summary>
/// Build settings. IsRelease and PlatformId (6, the Android build) are fixed.
/// </summary>
public static class GameDef
{
    public const bool IsRelease = true;
    public const int PlatformId = 6;
    /// <summary>Set by the phone side (PluginResponse.ClassifyChannelId).</summary>
    public static string ChannelId = string.Empty;
    public static bool IsHasShare = true;
    /// <summary>The game server's address, set by whoever starts the server.</summary>
    public static string ServerUrl;
}
