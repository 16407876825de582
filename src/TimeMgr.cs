using UnityEngine;

/// <summary>
/// The game's clock for UI fades: unscaled game time, so slow motion or a pause does not hold it.
/// </summary>
public static class TimeMgr
{
    public static float time
    {
        get { return Time.unscaledTime; }
    }

    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
