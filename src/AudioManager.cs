using System.Collections.Generic;

/// <summary>
/// No audio device: keeps which sound ids play and which music, and logs each call.
/// </summary>
public static class AudioManager
{
    private const int BtnClickSnd = 1;
    private const int WindowOpenSnd = 2;
    private const int ConsumeTiliSnd = 3;

    private static List<int> ms_sounds = new List<int>();
    private static int ms_music = 0;

    static AudioManager()
    {
        Singleton.AddReset(delegate
        {
            ms_sounds.Clear();
            ms_music = 0;
        });
    }

    public static int music
    {
        get { return ms_music; }
    }

    public static bool IsPlaying(int id)
    {
        return ms_sounds.Contains(id);
    }

    /// <summary>
    /// Id 0 is no sound. A sound counts as playing until StopSoundById.
    /// </summary>
    public static void PlayAudio(int id, int loop = 0)
    {
        if (id == 0)
            return;
        Logger.Debug("Audio play {0}", id);
        if (!ms_sounds.Contains(id))
            ms_sounds.Add(id);
    }

    public static void StopSoundById(int id)
    {
        Logger.Debug("Audio stop {0}", id);
        ms_sounds.Remove(id);
    }

    public static void PlayMusic(int id)
    {
        Logger.Debug("Audio music {0}", id);
        ms_music = id;
    }

    public static void PlayHeroChange(int heroId)
    {
        Logger.Debug("Audio hero change {0}", heroId);
    }

    public static void PlayBtnClickSnd()
    {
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
