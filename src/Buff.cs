/*
 * Base for timed player buffs built from buff config. A buff id packs type and level: id / 100
 * picks the Types value and id % 100 the level, so 12003 is Shield level 3, and Create uses the
 * same division to choose a subclass. Start sets the countdown from Duration, plays sounds,
 * attaches an optional effect to a player anchor and calls OnStart. OnUpdate counts down and
 * spends an overlap layer by restarting the timer; with no layers left it calls End, which runs
 * OnEnd and queues the config's end_buffs on the player. Destroy ends a running buff and releases
 * its effect and sounds.
 */
using System;
using UnityEngine;

public class Buff
{
    /// <summary>
    /// Each value equals buffId / 100, so ids 14000–14099 are Accel at levels 0–99.
    /// </summary>
    public enum Types
    {
        None = 0,
        Propeller = 100,
        Magnet = 110,
        Shield = 120,
        Stealth = 130,
        Accel = 140,
        Zoom = 150,
        God = 160,
        ScoreAdd = 170,
        GoldCoinAdd = 180,
        ScenePropConverter = 190,
        ObstacleConverter = 200,
        ThrowCoins = 210,
        WaterWall = 220,
        Revive = 230,
        HpExtra = 240,
        EnergyFill = 250,
        ScoreAdd2 = 260,
        HpAdd = 270,
        GoldCoinAdd2 = 280,
        ScoreAdd3 = 290,
        TimeScale = 300,
        Rage = 310,
        ExtraScoreAdd = 320,
        ExtraCoinsAdd = 330,
        RageTimeAdd = 340,
        HpAdd2 = 350,
        MagnetTimeAdd = 360,
        ShieldTimeAdd = 370,
        ChangeBodyTimeAdd = 380,
        AOE = 400,
        ExtraHp = 410,
        SettlementScoreAdd = 420,
        SettlementCoinAdd = 430,

        //英雄增益
        HeroHpAdd = 440,
        HeroAtkAdd = 450,
        HeroDefAdd = 460,
    }

    /// <summary>
    /// Read from m_data.overlap through overlapFlags; this class applies none of them itself.
    /// </summary>
    public enum OverlapFlags
    {
        Alone = 0,
        Replace = 1,
        Overlap = 2
    }

    /// <summary>
    /// Anchor chosen by m_data.effect_pos; 0 means no effect is spawned, and any other unlisted
    /// value falls back to RoleCenter.
    /// </summary>
    public enum EffectPosTypes
    {
        RoleCenter = 1,
        TransCenter = 2,
        BoneHead = 3,
    }

    protected int m_buffId;
    protected ConfigBuffData m_data;
    /// <summary>
    /// Countdown; it is 0 before Start and after End, which is what isEnd tests.
    /// </summary>
    protected float m_remainSeconds;
    /// <summary>
    /// Extra stacked runs: each layer restarts the timer once and adds one more multiple of the
    /// config value to value.
    /// </summary>
    protected int m_overlapLayers;
    /// <summary>
    /// Extra seconds added to Duration through the overlapTimes setter.
    /// </summary>
    protected float m_overlapTimes;
    protected GameObject m_effect;

    public Buff(int buffId)
    {
        m_buffId = buffId;
        m_data = ConfigBuffDataMgr.Get(buffId);
        // A missing config is only logged; the buff is still built with m_data null.
        if (m_data == null)
            Logger.Error("Buff config is null by {0}", buffId);
    }

    public int buffId { get { return m_buffId; } }

    /// <summary>
    /// Integer division, e.g. 17002 / 100 = 170, which is ScoreAdd.
    /// </summary>
    public Types type { get { return (Types)(m_buffId / 100); } }

    public int level { get { return m_buffId % 100; } }

    public OverlapFlags overlapFlags { get { return (OverlapFlags)m_data.overlap; } }

    /// <summary>
    /// Grows with layers: config value 1.5 with 2 layers gives 1.5 × 3 = 4.5. It is read live, so
    /// it drops as OnUpdate spends layers.
    /// </summary>
    public float value { get { return m_data.value * (m_overlapLayers + 1); } }

    public ConfigBuffData data { get { return m_data; } }

    public float remainSeconds { get { return m_remainSeconds; } }

    public int overlapLayers { get { return m_overlapLayers; } set { m_overlapLayers = value; } }

    public float overlapTimes
    {
        get
        {
            return m_overlapTimes;
        }
        set
        {
            // While the buff runs, the time left shifts by the change: 4 s left and overlapTimes
            // raised from 0 to 3 leaves 7 s. An ended buff only stores the value, which Duration
            // reads later.
            if (m_remainSeconds > 0)
                m_remainSeconds += value - m_overlapTimes;
            m_overlapTimes = value;
        }
    }

    public bool isEnd { get { return m_remainSeconds <= 0.0f; } }

    /// <summary>
    /// E.g. config duration 8, DurationAdd 2 and overlapTimes 1 give 11 s.
    /// </summary>
    public float Duration { get { return m_data.duration + DurationAdd() + m_overlapTimes; } }

    /// <summary>
    /// Returns null when this buff is not a T.
    /// </summary>
    public T To<T>() where T : Buff
    {
        return this as T;
    }

    public void Start()
    {
        m_remainSeconds = Duration;
        // The 0.1 s floor keeps isEnd false for OnStart and for the effect callback even when
        // Duration is zero or negative.
        m_remainSeconds = Math.Max(m_remainSeconds, 0.1f);

        // 播放道具音效
        if (m_data.soundId != 0)
            AudioManager.PlayAudio(m_data.soundId);
        
        //角色说话声音
        if( m_data.voice != 0)
            AudioManager.PlayAudio(m_data.voice);

        if (!string.IsNullOrEmpty(m_data.effect) && m_data.effect_pos != 0)
        {
            Singleton<AssetMgr>.Instance.LoadEffect(m_data.effect, delegate(GameObject prefab)
            {
                // The effect load can finish after the buff has ended; nothing is spawned then.
                if (isEnd)
                    return;

                if (prefab != null)
                {
                    switch ((EffectPosTypes)m_data.effect_pos)
                    {
                        case EffectPosTypes.RoleCenter:
                        default:
                            m_effect = ObjectPool.Spawn(prefab, Player.Instance.CenterPoint, true);
                            break;
                        case EffectPosTypes.TransCenter:
                            m_effect = ObjectPool.Spawn(prefab, Player.Instance.cachedTr, true);
                            break;
                        case EffectPosTypes.BoneHead:
                            m_effect = ObjectPool.Spawn(prefab, Player.Instance.HeadPoint, true);
                            break;
                    }

                    // Resets the local transform so the effect sits exactly on its anchor.
                    m_effect.transform.localPosition = Vector3.zero;
                    m_effect.transform.localRotation = Quaternion.identity;
                    m_effect.transform.localScale = Vector3.one;
                    Utils.PlayEffect(m_effect, true);
                }
            });
        }

        OnStart();
    }

    protected void End()
    {
        // OnEnd runs before the countdown is zeroed and before end_buffs are queued through
        // AddLateBuff.
        OnEnd();
        m_remainSeconds = 0;

        for (int i = 0; i < m_data.end_buffs.Length; ++i)
            Player.Instance.AddLateBuff(m_data.end_buffs[i]);
    }

    public void Destroy()
    {
        // A buff destroyed while running still gets OnEnd and still queues its end_buffs.
        if (!isEnd)
            End();

        if (m_effect != null)
        {
            ObjectPool.Recycle(m_effect);
            m_effect = null;
        }

        if (m_data.soundId != 0)
            AudioManager.StopSoundById(m_data.soundId);

        if (m_data.voice != 0)
            AudioManager.StopSoundById(m_data.voice);
    }

    public virtual void OnUpdate()
    {
        if (m_remainSeconds > 0)
        {
            // Countdown clamped at 0. With 2 layers and Duration 5 the buff lasts 15 s: two
            // restarts, then End.
            m_remainSeconds -= Time.deltaTime;
            m_remainSeconds = Math.Max(m_remainSeconds, 0);

            if (m_remainSeconds <= 0)
            {
                if (m_overlapLayers > 0)
                {
                    --m_overlapLayers;
                    m_remainSeconds = Duration;
                }
                else
                    End();
            }
        }
    }

    protected virtual void OnStart()
    {
        if (isEnd)
            return;

        // The camera state pushed here is popped in OnEnd under the same name.
        SetCameraEffect(true);
        SetSndEffect(true);
    }

    protected virtual void OnEnd()
    {
        // Stops the effect playing; the instance itself is recycled only in Destroy.
        Utils.PlayEffect(m_effect, false);
        SetCameraEffect(false);
        SetSndEffect(false);
    }

    protected virtual float DurationAdd()
    {
        // Subclasses return extra seconds for Duration; the base adds none.
        return 0;
    }

    protected void SetSndEffect(bool active)
    {
        if (m_data.soundId != 0)
        {
            // Only the stop path acts: active true leaves the sound that Start already played
            // untouched.
            if (!active)
                AudioManager.StopSoundById(m_data.soundId);
        }
    }

    protected void SetCameraEffect(bool change)
    {
        if (string.IsNullOrEmpty(m_data.camera_effect))
            return;

        // Push on start and pop on end use the same camera_effect name, so the pair must stay
        // balanced.
        if (change)
            CameraController.Instance.PushState(m_data.camera_effect);
        else
            CameraController.Instance.PopState(m_data.camera_effect);
    }

    /// <summary>
    /// Returns null for a type with no case. Types without a case, such as EnergyFill, log an
    /// error and yield null, so callers must check the result.
    /// </summary>
    public static Buff Create(int buffId)
    {
        Buff buff = null;
        // Same id / 100 decoding as the type property.
        switch ((Types)(buffId / 100))
        {
            case Types.Propeller:
                buff = new Buff_Propeller(buffId);
                break;
            case Types.Magnet:
                buff = new Buff_Magnet(buffId);
                break;
            case Types.Shield:
                buff = new Buff_Shield(buffId);
                break;
            case Types.Stealth:
                buff = new Buff_Stealth(buffId);
                break;
            case Types.Accel:
                buff = new Buff_Accel(buffId);
                break;
            case Types.Zoom:
                buff = new Buff_Zoom(buffId);
                break;
            case Types.God:
                buff = new Buff_God(buffId);
                break;
            case Types.ScoreAdd:
                buff = new Buff_ScoreAdd(buffId);
                break;
            case Types.SettlementScoreAdd:
                buff = new Buff_SettlementScoreAdd(buffId);
                break;
            case Types.SettlementCoinAdd:
                buff = new Buff_SettlementCoinAdd(buffId);
                break;
            case Types.GoldCoinAdd:
                buff = new Buff_GoldCoinAdd(buffId);
                break;
            case Types.ScenePropConverter:
                buff = new Buff_ScenePropConverter(buffId);
                break;
            case Types.ObstacleConverter:
                buff = new Buff_ObstacleConverter(buffId);
                break;
            case Types.ThrowCoins:
                buff = new Buff_ThrowCoins(buffId);
                break;
            case Types.WaterWall:
                buff = new Buff_WaterWall(buffId);
               break;
            case Types.Revive:
                buff = new Buff_Revive(buffId);
                break;
            case Types.HpExtra:
                buff = new Buff_HpExtra(buffId);
                break;
            case Types.ScoreAdd2:
                buff = new Buff_ScoreAdd2(buffId);
                break;
            case Types.HpAdd:
                buff = new Buff_HpAdd(buffId);
                break;
            case Types.GoldCoinAdd2:
                buff = new Buff_GoldCoinAdd2(buffId);
                break;
            case Types.ScoreAdd3:
                buff = new Buff_ScoreAdd3(buffId);
                break;
            case Types.TimeScale:
                buff = new Buff_TimeScale(buffId);
                break;
            case Types.Rage:
                buff = new Buff_Rage(buffId);
                break;
            case Types.ExtraScoreAdd:
                buff = new Buff_ExtraScoreAdd(buffId);
                break;
            case Types.ExtraCoinsAdd:
                buff = new Buff_ExtraCoinsAdd(buffId);
                break;
            case Types.RageTimeAdd:
                buff = new Buff_RageTimeAdd(buffId);
                break;
            case Types.HpAdd2:
                buff = new Buff_HpAdd2(buffId);
                break;
            case Types.MagnetTimeAdd:
                buff = new Buff_MagnetTimeAdd(buffId);
                break;
            case Types.ShieldTimeAdd:
                buff = new Buff_ShieldTimeAdd(buffId);
                break;
            case Types.ChangeBodyTimeAdd:
                buff = new Buff_ChangeBodyTimeAdd(buffId);
                break;
            case Types.AOE:
                buff = new Buff_AOE(buffId);
                break;
            case Types.ExtraHp:
                buff = new Buff_ExtraHp(buffId);
                break;

            case Types.HeroHpAdd:
                buff = new Buff_HeroHpAdd(buffId);
                break;
            case Types.HeroAtkAdd:
                buff = new Buff_HeroAtkAdd(buffId);
                break;
            case Types.HeroDefAdd:
                buff = new Buff_HeroDefAdd(buffId);
                break;

            default:
                Logger.Error("Unknown buff type by id {0}", buffId);
                break;
        }
        return buff;
    }
}
