/*
 * Tracks one skill's cast duration and cooldown and plays its effect. Cast starts both timers. It
 * then either applies the configured buffs at once or, for a manual skill, spawns an effect whose
 * animation drives slow motion and holds back the buffs. OnUpdate must be called each frame to
 * count the timers down and to finish that effect. Destroy tears down an effect still playing. The
 * skill id encodes a type and a level, and all other settings come from the config record loaded
 * in the constructor.
 */
using UnityEngine;

public class Skill
{
    const float SlowMotionValMin = 0.5f;
    const float SlowMotionValMax = 1f;

    int m_skillId;
    ConfigSkillData m_data;
    float m_remainSeconds;
    float m_cdSeconds;
    Animator m_effectAnimator;

    public Skill(int skillId)
    {
        m_skillId = skillId;
        m_data = ConfigSkillDataMgr.Get(skillId);
    }

    public int skillId
    {
        get { return m_skillId; }
    }

    public int type
    {
        // The id packs type and level as type * 100 + level, so id 305 gives type 3 and level 5.
        get { return m_skillId / 100; }
    }

    public int level
    {
        get { return m_skillId % 100; }
    }

    public bool isManual
    {
        get { return m_data.type == 1; }
    }

    public bool isCasting
    {
        get { return m_remainSeconds > 0; }
    }

    public bool isCD
    {
        get { return m_cdSeconds > 0; }
    }
    
    public float cdSeconds
    {
        get { return m_cdSeconds; }
        set { m_cdSeconds = value; }
    }

    public bool isEnd
    {
        get { return m_remainSeconds <= 0.0f; }
    }

    public float remainSeconds
    {
        get { return m_remainSeconds; }
    }

    public ConfigSkillData data
    {
        get { return m_data; }
    }

    public void OnUpdate()
    {
        // Each timer is clamped at zero, so its hook runs once, on the frame the timer reaches
        // zero, and not again until Cast restarts it.
        if (m_remainSeconds > 0.0f)
        {
            m_remainSeconds -= Time.deltaTime;
            m_remainSeconds = System.Math.Max(m_remainSeconds, 0.0f);
            if (m_remainSeconds <= 0.0f)
            {
                OnEnd();
            }
        }

        if (m_cdSeconds > 0.0f)
        {
            m_cdSeconds -= Time.deltaTime;
            m_cdSeconds = System.Math.Max(m_cdSeconds, 0.0f);
            if (m_cdSeconds <= 0.0f)
            {
                OnCDEnd();
            }
        }

        if (m_effectAnimator != null)
        {
            AnimatorStateInfo info = m_effectAnimator.GetCurrentAnimatorStateInfo(0);
            // A normalizedTime of 1 on layer 0 means one full play of the effect clip. Only then
            // are the held-back buffs applied and the HUD hidden in Cast shown again.
            if (info.normalizedTime >= 1.0f)
            {
                ObjectPool.Recycle(m_effectAnimator.gameObject);
                m_effectAnimator = null;

                ApplyBuffs();
                SingletonWindow<HUDWindow>.Instance.Active(true);
            }

            // Maps animation progress to game speed in the range 0.5 to 1: progress 0.3 gives 0.5
            // and 0.8 gives 0.8. On the finishing frame progress is at least 1, so speed returns
            // to 1 as the animator is released.
            Time.timeScale = System.Math.Max(System.Math.Min(info.normalizedTime, SlowMotionValMax), SlowMotionValMin);
        }
    }

    void OnEnd()
    {
    }

    void OnCDEnd()
    {
    }

    void ApplyBuffs()
    {
        // A sound id of 0 means no sound. buff_flags 0 grants every listed buff, 1 grants one
        // picked through Utils.Rnd, and any other value grants none.
        if (m_data.snd != 0)
        {
            AudioManager.PlayAudio(m_data.snd);
        }

        if (m_data.buff_flags == 0)
        {
            for (int i = 0; i < m_data.buffs.Length; ++i)
            {
                Player.Instance.AddBuff(m_data.buffs[i]);
            }
        }
        else if (m_data.buff_flags == 1)
        {
            if (m_data.buffs.Length > 0)
            {
                Player.Instance.AddBuff(m_data.buffs[Utils.Rnd(0, m_data.buffs.Length)]);
            }
        }
    }

    public void Cast()
    {
        // Both timers get a floor of 0.1 seconds, so a zero or negative configured duration or
        // cooldown still makes isCasting and isCD true right after the cast.
        m_remainSeconds = m_data.duration;
        m_remainSeconds = System.Math.Max(m_remainSeconds, 0.1f);
        m_cdSeconds = m_data.cooldown;
        m_cdSeconds = System.Math.Max(m_cdSeconds, 0.1f);

        if (!string.IsNullOrEmpty(m_data.effect))
        {
            // A previous effect still playing is destroyed outright, not returned to the pool,
            // before the new one loads.
            if (m_effectAnimator != null)
            {
				Object.Destroy(m_effectAnimator.gameObject);
                m_effectAnimator = null;
            }
            // The effect loads through a callback, so in this branch the buffs are applied only
            // once the prefab is available, not within Cast itself.
            Singleton<AssetMgr>.Instance.LoadEffect(m_data.effect, (GameObject prefab) =>
            {
				GameObject go = ObjectPool.Spawn(prefab, LayerDefine.Instance.Effects, true);
                // A manual skill grants Buff.Types.God with value 1, hides the HUD and slows time
                // to 0.5 while its effect plays, and OnUpdate applies the buffs later. Other
                // skills pool their effect after 3 seconds and apply the buffs at once.
                if (isManual)
                {
                    m_effectAnimator = go.GetComponent<Animator>();
                    Player.Instance.AddBuff(Buff.Types.God, 1);
                    SingletonWindow<HUDWindow>.Instance.Active(false);
                    Time.timeScale = SlowMotionValMin;
                }
                else
                {
                    Utils.SafeGetComponent<AutoRecycle>(go).RecycleDelay(3.0f);
                    ApplyBuffs();
                }
            });
        }
        else
        {
            ApplyBuffs();
        }
    }

    public void Destroy()
    {
        // A skill destroyed mid-cast still gets the end hook that OnUpdate would otherwise call
        // when the timer ran out.
        if (!this.isEnd)
        {
            OnEnd();
        }

        // Also clears an effect still playing, and undoes its slow motion and hidden HUD.
        if (m_effectAnimator != null)
        {
			Object.Destroy(m_effectAnimator.gameObject);
            m_effectAnimator = null;
            Time.timeScale = 1;
            // The HUD window may no longer exist during teardown, hence the null check.
            if (SingletonWindow<HUDWindow>.Instance != null)
                SingletonWindow<HUDWindow>.Instance.Active(true);
        }
    }
}
