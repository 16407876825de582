using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The runner: the hero in front (baseId) at its level runs forward at speed times speedRatio1 and
/// speedRatio2, changes lane on the arrow keys or a swipe, and carries the buffs. At hp 0 the run
/// pauses and the HUD offers a revive.
/// </summary>
public class Player : MonoBehaviour
{
    public class PlayerInfo
    {
        public int hp;
        public int atk;
        public int def;
    }

    private const float LaneSpeed = 20;
    private const float AttackSeconds = 0.5f;
    private const int SkillTimes = 3;

    public static Player Instance;

    public Transform cachedTr;
    public Transform CenterPoint;
    public Transform HeadPoint;
    public float speed = 20;
    public float speedRatio1 = 1;
    public float speedRatio2 = 1;

    /// <summary>
    /// Casts of the skill left in this run.
    /// </summary>
    public int skillTimes = SkillTimes;

    private PlayerInfo m_playerInfo = new PlayerInfo();
    private BoxCollider m_collider;
    private Animator m_animator;
    private int m_hp;
    private int m_track;
    private int m_shield;
    private bool m_stopped;
    private float m_attackSeconds;
    private Skill m_skill;
    private List<Buff> m_buffs = new List<Buff>();
    private List<int> m_lateBuffs = new List<int>();

    public Bounds bounds { get { return m_collider.bounds; } }

    public PlayerInfo playerInfo { get { return m_playerInfo; } }

    /// <summary>
    /// The hero the carousel had in front, else (no menu shown yet) the one in slot 1.
    /// </summary>
    public int baseId
    {
        get { return GameData.globalData.curPlayerId != 0 ? GameData.globalData.curPlayerId : GameData.globalData.heroId1; }
    }

    /// <summary>
    /// The lane: -1 left, 0 middle, 1 right.
    /// </summary>
    public int curTrack { get { return m_track; } }

    public int hp { get { return m_hp; } }

    public bool isAttack { get { return m_attackSeconds > 0; } }

    /// <summary>
    /// The hero's skill at its level; null for a hero without one.
    /// </summary>
    public Skill skill { get { return m_skill; } }

    public bool isKing { get { return false; } }

    public bool hasShield { get { return m_shield > 0; } }

    void Awake()
    {
        Instance = this;
        m_collider = GetComponent<BoxCollider>();
        m_animator = GetComponent<Animator>();
        ConfigPlayerLvData lv = ConfigPlayerLvDataMgr.GetData(baseId, GameData.GetPlayerLevel(baseId));
        m_playerInfo.hp = lv.hp;
        m_playerInfo.atk = lv.attack;
        m_playerInfo.def = lv.defense;
        ConfigSkillData sd = ConfigSkillDataMgr.GetByJob_Lv(baseId, lv.lv);
        if (sd != null)
            m_skill = new Skill(sd.id);
        m_hp = lv.hp;
    }

    void Update()
    {
        if (m_lateBuffs.Count > 0)
        {
            int[] ids = m_lateBuffs.ToArray();
            m_lateBuffs.Clear();
            for (int i = 0; i < ids.Length; ++i)
                AddBuff(ids[i]);
        }

        for (int i = 0; i < m_buffs.Count; ++i)
        {
            m_buffs[i].OnUpdate();
        }
        for (int i = m_buffs.Count - 1; i >= 0; --i)
        {
            if (m_buffs[i].isEnd)
            {
                m_buffs[i].Destroy();
                m_buffs.RemoveAt(i);
            }
        }

        if (m_skill != null && !m_stopped)
            m_skill.OnUpdate();

        if (m_hp <= 0 || m_stopped)
            return;

        m_attackSeconds -= Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.LeftArrow))
            Turn(-1);
        else if (Input.GetKeyDown(KeyCode.RightArrow))
            Turn(1);

        Vector3 pos = cachedTr.position;
        float dz = speed * speedRatio1 * speedRatio2 * Time.deltaTime;
        pos.x = Mathf.MoveTowards(pos.x, m_track * Singleton<SceneHelper>.Instance.trackWidth, LaneSpeed * Time.deltaTime);
        pos.z += dz;
        cachedTr.position = pos;
        Singleton<KupaoData>.Instance.AddDistance(dz);
    }

    /// <summary>
    /// Attacks for a moment: a monster met meanwhile is hurt and cannot hurt the runner.
    /// </summary>
    public void Attack()
    {
        m_attackSeconds = AttackSeconds;
    }

    /// <summary>
    /// Hurts the monster by the hero's attack.
    /// </summary>
    public void Hit(MonsterAi monster)
    {
        monster.hurtValue = m_playerInfo.atk;
        monster.isHurt = true;
    }

    /// <summary>
    /// One lane to the right (dir 1) or left (-1), staying on the three lanes.
    /// </summary>
    public void Turn(int dir)
    {
        m_track = Mathf.Clamp(m_track + dir, -1, 1);
    }

    /// <summary>
    /// Adds value to hp; at 0 the run pauses and the revive dialog shows.
    /// </summary>
    public void AddHp(int value)
    {
        m_hp = Mathf.Max(m_hp + value, 0);
        if (m_hp == 0)
        {
            Time.timeScale = 0;
            SingletonWindow<HUDWindow>.Instance.reviveDlg.Show(true);
        }
    }

    public void Revive()
    {
        m_hp = m_playerInfo.hp;
        Time.timeScale = 1;
    }

    public void Stop()
    {
        m_stopped = true;
    }

    /// <summary>
    /// Starts the buff, keeping to its overlap flag when one of its type runs: Overlap adds a layer
    /// to the running one, Replace ends it first, Alone runs beside it.
    /// </summary>
    public void AddBuff(int buffId)
    {
        Buff buff = Buff.Create(buffId);
        if (buff == null)
            return;

        Buff old = m_buffs.Find(b => b.type == buff.type && !b.isEnd);
        if (old != null)
        {
            if (buff.overlapFlags == Buff.OverlapFlags.Overlap)
            {
                ++old.overlapLayers;
                return;
            }
            if (buff.overlapFlags == Buff.OverlapFlags.Replace)
            {
                old.Destroy();
                m_buffs.Remove(old);
            }
        }
        m_buffs.Add(buff);
        buff.Start();
    }

    public void AddBuff(Buff.Types type, int level)
    {
        AddBuff((int)type * 100 + level);
    }

    /// <summary>
    /// Added at the start of the next frame.
    /// </summary>
    public void AddLateBuff(int buffId)
    {
        m_lateBuffs.Add(buffId);
    }

    public bool HasBuffs(Buff.Types type)
    {
        return m_buffs.Exists(b => b.type == type && !b.isEnd);
    }

    public void AddShield(int num)
    {
        m_shield = Mathf.Max(m_shield + num, 0);
    }

    public void SetTransparent(float alpha)
    {
    }

    public void SetScale(float scale)
    {
        cachedTr.localScale = Vector3.one * scale;
    }

    public void PlayAnim(string stateName)
    {
        m_animator.Play(stateName);
    }
}
