/*
 * Runs a stage boss that keeps the gap to the runner measured at Initialize. Every three seconds
 * it alternates between firing a missile at the runner's lane and summoning a monster, and the
 * missile comes first. A missile hurts only if the runner is still on that lane when it hits.
 * Summons are tracked and destroyed when the boss is disabled. Initialize must run before Update.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stage boss: keeps its distance ahead of the runner and in turn fires a missile at the
/// runner's lane and summons a monster on a lane. Each summon killed costs it one hp; at 0 it plays
/// its death, and it has ended once that has played.
/// </summary>
public class Boss : MonoBehaviour
{
    private const int HpMax = 3;
    private const float Interval = 3;
    private const int SummonItemId = 502;
    private const float SummonAhead = 60;
    private const int MissileDamage = 1;
    /// <summary>
    /// Indexed by track + 1, so tracks -1, 0 and 1 map to left, mid and right.
    /// </summary>
    private static readonly string[] Lanes = { "left", "mid", "right" };

    /// <summary>
    /// Follows the runner on the middle lane; the missiles follow it.
    /// </summary>
    [SerializeField] private Transform m_target;

    private Animator m_animator;
    private Transform m_cachedTr;
    private float m_distance;
    private int m_hp;
    private float m_timer;
    private int m_round;
    private List<Item> m_summons = new List<Item>();

    public bool isDead { get { return m_hp <= 0; } }

    public bool isEnd
    {
        get
        {
            AnimatorStateInfo info = m_animator.GetCurrentAnimatorStateInfo(0);
            return isDead && info.IsName("die") && info.normalizedTime >= 1;
        }
    }

    public void Initialize()
    {
        m_cachedTr = transform;
        m_animator = GetComponent<Animator>();
        // The gap is measured once. Update then keeps the boss at runner z plus this gap every
        // frame.
        m_distance = m_cachedTr.position.z - Player.Instance.cachedTr.position.z;
        m_hp = HpMax;
        m_timer = Interval;
    }

    void Update()
    {
        float z = Player.Instance.cachedTr.position.z;
        m_cachedTr.position = new Vector3(m_cachedTr.position.x, m_cachedTr.position.y, z + m_distance);
        m_target.position = new Vector3(0, 0, z);

        // Following goes on while the boss is dead or the runner has no hp, but the attack timer
        // stops.
        if (isDead || Player.Instance.hp <= 0)
            return;
        m_timer -= Time.deltaTime;
        if (m_timer > 0)
            return;
        m_timer = Interval;
        // m_round starts at 0: rounds 0, 2, 4 fire and rounds 1, 3 summon.
        if (m_round++ % 2 == 0)
            Fire();
        else
            Summon();
    }

    private void Summon()
    {
        m_animator.Play("summon");
        ConfigMapObjectData data = new ConfigMapObjectData();
        data.item_id = SummonItemId;
        data.track = Utils.Rnd(0, 3);
        // The summon appears 60 metres ahead of the runner.
        data.z = Player.Instance.cachedTr.position.z + SummonAhead;
        Item.Create(data, LayerDefine.Instance.Items, delegate(Item item)
        {
            m_summons.Add(item);
            SpawnEffect("role_guaiwuzhaohuan_effect01", item.cachedTr.position);
        });
    }

    private void Fire()
    {
        m_animator.Play("attack");
        int track = Player.Instance.curTrack;
        Singleton<AssetMgr>.Instance.LoadEffect("role_daodanyujing_" + Lanes[track + 1], delegate(GameObject prefab)
        {
            GameObject go = ObjectPool.Spawn(prefab, m_target);
            // The warning is moved sideways by lane index × track width from the target's centre
            // line.
            go.transform.position = m_target.position + new Vector3(track * Singleton<SceneHelper>.Instance.trackWidth, 0, 0);
            // The warning effect returns to the pool after one second.
            Utils.SafeGetComponent<AutoRecycle>(go).RecycleDelay(1);
        }, false);
        Singleton<AssetMgr>.Instance.LoadItem("item_missile_" + Lanes[track + 1], delegate(GameObject prefab)
        {
            GameObject go = ObjectPool.Spawn(prefab, LayerDefine.Instance.Effects);
            go.GetComponent<Missile>().Ready(m_target, track, OnMissileHit);
        }, false);
    }

    private void OnMissileHit(int track)
    {
        // The track is the one captured at firing. A hit counts toward numHurts only when
        // Item.Damage returns true.
        if (Player.Instance.curTrack == track && Item.Damage(-MissileDamage))
            ++Singleton<KupaoData>.Instance.numHurts;
    }

    public void OnSummonMonsterKilled(Vector3 pos)
    {
        // A summon dying after the boss must not restart the death clip.
        if (isDead)
            return;
        // Starting from 3: kills take hp to 2 (hurt), 1 (hurt), then 0, which plays die.
        --m_hp;
        SpawnEffect("role_bossfanjijineng_effect001", pos);
        SpawnEffect("role_bossshouji_effect01", m_cachedTr.position);
        m_animator.Play(isDead ? "die" : "hurt");
    }

    void OnDisable()
    {
        foreach (Item summon in m_summons)
        {
            // The null check skips summons that were destroyed earlier.
            if (summon != null)
                Destroy(summon.gameObject);
        }
        m_summons.Clear();
    }

    private void SpawnEffect(string name, Vector3 pos)
    {
        Singleton<AssetMgr>.Instance.LoadEffect(name, delegate(GameObject prefab)
        {
            GameObject go = ObjectPool.Spawn(prefab, LayerDefine.Instance.Effects);
            go.transform.position = pos;
            Utils.SafeGetComponent<AutoRecycle>(go).RecycleDelay(1);
        }, false);
    }
}
