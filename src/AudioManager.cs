/// <summary>
/// No audio device: logs each call.
/// </summary>
public static class AudioManager
{
    private const int BtnClickSnd = 1;
    private const int WindowOpenSnd = 2;
    private const int ConsumeTiliSnd = 3;

    /// <summary>
    /// Id 0 is no sound.
    /// </summary>
    public static void PlayAudio(int id, int loop = 0)
    {
        // The loop argument is ignored, and an id of 0 returns without logging.
        if (id == 0)
            return;
        Logger.Debug("Audio play {0}", id);
    }

    public static void StopSoundById(int id)
    {
        // Stopping logs for any id, 0 included.
        Logger.Debug("Audio stop {0}", id);
    }

    public static void PlayMusic(int id)
    {
        Logger.Debug("Audio music {0}", id);
    }

    public static void PlayHeroChange(int heroId)
    {
        Logger.Debug("Audio hero change {0}", heroId);
    }

    public static void PlayBtnClickSnd()
    {
        // The three fixed ids go through PlayAudio, so they log as "Audio play N".
        PlayAudio(BtnClickSnd);
    }

    public static void PlayWindowOpenSnd()
    {
        PlayAudio(WindowOpenSnd);
    }

    public static void PlayConsumeTiliSnd()
    {
        PlayAudio(ConsumeTiliSnd);
    }
}
