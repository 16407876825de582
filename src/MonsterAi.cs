/*
 * Runs a lane monster's per-frame behaviour as a status machine: it idles, warns when the player
 * comes within warn range, and attacks when close and in the same lane. After being hit it either
 * runs away or dies, then removes its item. Stats come from the monster config scaled by dungeon
 * parameters and, in infinite mode, by global ratios. Body contact and the attack share the
 * m_damaged flag, so the monster damages the player at most once per init. Hits arrive from
 * outside by setting hurtValue and isHurt; UpdateAnim then applies a hit once, updates score and
 * the blood bar, and plays effects and sounds.
 */
using UnityEngine;

public class MonsterAi : ObstacleAi
{
    /// <summary>
    /// 动画
    /// </summary>
    public class MonAnimDef
    {
        /// <summary>站立</summary>
        public const string MonIdle = "mon_idle";
        /// <summary>警戒</summary>
        public const string MonWarn = "mon_warn";
        /// <summary>攻击</summary>
        public const string MonAttack = "mon_attack";
        /// <summary>受伤</summary>
        public const string MonHurt = "mon_hurt";
        /// <summary>逃跑</summary>
        public const string MonRunAway = "mon_runaway";
        /// <summary>死亡</summary>
        public const string MonDie = "mon_die";
    }

    /// <summary>
    /// 怪物状态
    /// </summary>
    private enum Status
    {
        /// <summary>
        /// The order is relied on: UpdateAnim checks body contact only while the status is below
        /// Runaway, that is None through Hurt.
        /// </summary>
        None = 0,       // 无
        Idle,           // 不动
        Warn,           // 警戒
        Attack,         // 攻击
        Hurt,           // 受伤
        Runaway,        // 逃跑
        Die,            // 死亡
        End,            // 结束
    }

    /// <summary>
    /// 怪物数据
    /// </summary>
    private ConfigMonsterData m_monsterData;

    /// <summary>
    /// 蒙皮网格渲染器
    /// </summary>
    private SkinnedMeshRenderer m_smRenderer;

    /// <summary>
    /// 骨骼根节点
    /// </summary>
    private Transform m_rootBone;

    /// <summary>
    /// 状态
    /// </summary>
    private Status m_status;

    /// <summary>
    /// 血量
    /// </summary>
    private int m_hp;

    /// <summary>
    /// 是否已攻击玩家
    /// </summary>
    private bool m_damaged;

    /// <summary>
    /// 是否已被击中
    /// </summary>
    private bool m_hurted;

    /// <summary>
    /// 伤害值
    /// </summary>
    private int m_hurtValue;

    /// <summary>
    /// 血条
    /// </summary>
    private BloodBar m_bloodBar;

    /// <summary>
    /// KP自选参数
    /// </summary>
    private ConfigDungeonData.MonsterParms m_parms = new ConfigDungeonData.MonsterParms();

    /// <summary>
    /// 骨骼根节点
    /// </summary>
    public Transform rootBone { get { return m_rootBone; } }

    /// <summary>
    /// 血量
    /// </summary>
    public int hp { get { return m_hp; } }

    /// <summary>
    /// 最大血量
    /// </summary>
    public int hpMax
    {
        get
        {
            if (Module<KupaoModeMgr>.Instance.infiniteMode)
            {
                // The product is truncated, e.g. config hp 100, parameter 1.5 and ratio 2 give
                // 300. damage and defense below are derived the same way.
                return (int)(m_monsterData.hp * m_parms.hp * Singleton<KupaoData>.Instance.monsterHpRatio);
            }
            else
            {
                return (int)(m_monsterData.hp * m_parms.hp);
            }
        }
    }

    /// <summary>
    /// 攻击力
    /// </summary>
    public int damage
    {
        get
        {
            if (Module<KupaoModeMgr>.Instance.infiniteMode)
            {
                return (int)(m_monsterData.damage * m_parms.damage * Singleton<KupaoData>.Instance.monsterAtkRatio);
            }
            else
            {
                return (int)(m_monsterData.damage * m_parms.damage);
            }
        }
    }

    /// <summary>
    /// 防御力
    /// </summary>
    public int defense
    {
        get
        {
            if (Module<KupaoModeMgr>.Instance.infiniteMode)
            {
                return (int)(m_monsterData.defense * m_parms.defense * Singleton<KupaoData>.Instance.monsterDefRatio);
            }
            else
            {
                return (int)(m_monsterData.defense * m_parms.defense);
            }
        }
    }

    /// <summary>
    /// 包围盒
    /// </summary>
    public Bounds bounds
    {
        get
        {
            var center = m_rootBone.position;
            // The collider size is scaled per axis by the item's local scale, e.g. (1,2,1) by
            // (2,2,2) gives (2,4,2). It is centred on the root bone's world position, not on the
            // collider centre.
            var size = m_item.boxCollider.size;
            var scale = m_item.cachedTr.localScale;
            size.x *= scale.x;
            size.y *= scale.y;
            size.z *= scale.z;
            return new Bounds(center, size);
        }
    }

    // 是否受伤
    public bool isHurt
    {
        get { return m_status == Status.Hurt; }
        // Any assignment, including false, sets the status to Hurt; the value is not read.
        set { m_status = Status.Hurt; }
    }

    /// <summary>
    /// 伤害值
    /// </summary>
    public int hurtValue
    {
        get { return m_hurtValue; }
        set { m_hurtValue = value; }
    }

    /// <summary>
    /// 是否逃跑
    /// </summary>
    public bool isRunaway
    {
        get { return m_status == Status.Runaway; }
    }

    /// <summary>
    /// 是否死亡
    /// </summary>
    public bool isDie
    {
        get { return m_status == Status.Die; }
    }

    private bool checkDamage
    {
        get
        {
            // True when the player shares the monster's lane and is not attacking, and the front
            // of the monster's bounds (max z) is still beyond the player's z.
            return m_item.track == Player.Instance.curTrack 
                && !Player.Instance.isAttack 
                && bounds.max.z > Player.Instance.cachedTr.position.z;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Looked up once per instance; UpdateAnim does nothing while this is null.
        m_monsterData = ConfigMonsterDataMgr.GetByItemId(m_item.itemId);
        m_smRenderer = Utils.FindComponentInThisOrChildren<SkinnedMeshRenderer>(transform);
        m_rootBone = m_smRenderer.rootBone;
        // When the skinned root's parent is named Bip001, that parent is used as the root bone
        // instead, so bounds, distances and effect positions follow it.
        if (m_rootBone.parent != null && m_rootBone.parent.name.CompareTo("Bip001") == 0)
        {
            m_rootBone = m_rootBone.parent;
        }

        // The blood bar is optional; every use of m_bloodBar checks it for null.
        var bloodBarGo = Utils.Find(gameObject, "xuetiao");
        if (bloodBarGo != null)
        {
            m_bloodBar = new BloodBar(bloodBarGo);
        }

        if (Module<KupaoModeMgr>.Instance.taskMode)
        {
            // In task mode the dungeon's monster parameters replace the default instance, which
            // changes hpMax, damage and defense.
            m_parms = Module<KupaoModeMgr>.Instance.To<KupaoModeTask>().dungeonData.monsterParms;
        }
    }

    void OnEnable()
    {
        // Restarts the idle clip from time zero each time the object is enabled.
        m_animator.Play(MonAnimDef.MonIdle, -1, 0f);
    }

    protected override void OnInit()
    {
        base.OnInit();
        m_status = Status.None;
        // Health starts at the scaled maximum, so it uses the m_parms and infinite-mode ratio
        // current at init time.
        m_hp = hpMax;
        m_damaged = false;
        m_hurted = false;
        m_hurtValue = 0;

        if (m_bloodBar != null)
        {
            m_bloodBar.Reset();
            m_bloodBar.show = false;
        }
    }

    protected override void OnRemove()
    {
        base.OnRemove();
    }

    protected override void UpdateAnim()
    {
        if (m_monsterData == null || m_animator == null)
        {
            return;
        }

        // 检查是否攻击玩家
        if (!m_damaged && !Player.Instance.isAttack && m_status < Status.Runaway)
        {
            if (bounds.Intersects(Player.Instance.bounds))
            {
                // Set before Damage so the attack branch below cannot damage the player a second
                // time.
                m_damaged = true;

                Damage();
            }
        }

        var animStateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
        // The squared distance avoids a square root, so ranges are squared to match: a warn_range
        // of 10 compares against 100.
        var distToPlayerSqr = (Player.Instance.cachedTr.position - m_rootBone.position).sqrMagnitude;

        if (m_status == Status.None)
        {
            // None lasts a single call before the idle logic takes over.
            m_status = Status.Idle;
        }
        else if (m_status == Status.Idle)
        {
            if (!animStateInfo.IsName(MonAnimDef.MonIdle))
            {
                m_animator.Play(MonAnimDef.MonIdle, -1, 0f);
            }

            if (distToPlayerSqr <= m_monsterData.warn_range * m_monsterData.warn_range)
            {
                m_status = Status.Warn;
                if (m_bloodBar != null)
                {
                    m_bloodBar.show = true;
                }
            }
        }
        else if (m_status == Status.Warn)
        {
            if (!animStateInfo.IsName(MonAnimDef.MonWarn))
            {
                m_animator.Play(MonAnimDef.MonWarn, -1, 0f);
            }

            // Entering Attack also requires checkDamage, so a close monster in another lane keeps
            // warning.
            if (distToPlayerSqr <= m_monsterData.attack_range * m_monsterData.attack_range && checkDamage)
            {
                m_status = Status.Attack;
            }
        }
        else if (m_status == Status.Attack)
        {
            if (!animStateInfo.IsName(MonAnimDef.MonAttack))
            {
                m_animator.Play(MonAnimDef.MonAttack, -1, 0f);
            }
            else
            {
                // attack_time is a fraction of the attack clip: 0.5 strikes halfway through. The
                // strike is used up even when checkDamage fails by then. Attack has no exit of its
                // own; only a hit through isHurt leaves it.
                if (animStateInfo.normalizedTime >= m_monsterData.attack_time && !m_damaged)
                {
                    m_damaged = true;
                    if (checkDamage)
                    {
                        Damage();
                    }
                }
            }
        }
        else if (m_status == Status.Hurt)
        {
            // m_hurted limits hit processing to once per init, and the status leaves Hurt in this
            // same call.
            if (!m_hurted)
            {
                m_hurted = true;
                Hurt();
                if (m_hp > 0)
                {
                    // 受击
                    Singleton<AssetMgr>.Instance.LoadEffect("role_guaiwuwudi_effect03", prefab =>
                    {
                        var go = ObjectPool.Spawn(prefab, m_item.cachedTr);
                        Utils.SafeGetComponent<AutoRecycle>(go).RecycleDelay(1);
                    }, false);
                    m_status = Status.Runaway;
                }
                else
                {
                    m_status = Status.Die;
                }

                // 妖王挑战积分
                if (m_item.subType != ItemDef.SubTypes.Monster01)
                {
                    // Percent of maximum health lost, in integer math: hpMax 300 and hp 120 give
                    // (180 × 100) / 300 = 60. Health may be negative after a hit, giving more than
                    // 100.
                    int dmg_rate = (hpMax - m_hp) * 100 / hpMax;
                    Item.DoCombo(m_hp <= 0, m_item.data.score_add, dmg_rate);
                    if (m_hp > 0)
                    {
                        var score = Item.GetUnComboScore(m_item.data.score_add, dmg_rate);
                        // A survivor scores the non-combo score for its damage share; a kill
                        // records the combo score gathered by Item.DoCombo.
                        Singleton<KupaoData>.Instance.AddBeatBackMonsters(m_item.data.id, 1, score);
                    }
                    else
                    {
                        Logger.Debug("Item.ComboScore = " + Item.ComboScore);
                        Singleton<KupaoData>.Instance.AddBeatBackMonsters(m_item.data.id, 1, Item.ComboScore);
                    }
                }
            }
        }
        else if (m_status == Status.Runaway)
        {
            if (!animStateInfo.IsName(MonAnimDef.MonRunAway))
            {
                m_animator.Play(MonAnimDef.MonRunAway, -1, 0f);
            }
            else
            {
                // 进度到血条动画结束，则隐血条
                if (animStateInfo.normalizedTime >= 0.3f && m_bloodBar != null && m_bloodBar.show)
                {
                    m_bloodBar.show = false;
                }
                // 逃跑播完后结束
                else if (animStateInfo.normalizedTime >= 1f)
                {
                    m_status = Status.End;
                }
            }
        }
        else if (m_status == Status.Die)
        {
            if (!animStateInfo.IsName(MonAnimDef.MonDie))
            {
                m_animator.Play(MonAnimDef.MonDie, -1, 0f);
            }
            else
            {   // 进度到血条动画结束，则隐血条
                if (animStateInfo.normalizedTime >= 0.3f && m_bloodBar != null && m_bloodBar.show)
                {
                    m_bloodBar.show = false;
                }
                // 死亡播完后结束
                else if (animStateInfo.normalizedTime >= 1f)
                {
                    // Die runs only after the die clip finishes; the End branch then removes the
                    // item on the next call.
                    Die();
                    m_status = Status.End;
                }
            }
        }
        else if (m_status == Status.End)
        {
            // The status is not changed here, so Remove is called on each call that finds the
            // status at End.
            m_item.Remove();
        }

        if (m_bloodBar != null && m_bloodBar.show)
        {
            var pos = m_bloodBar.go.transform.localPosition;
            // Only x and z are copied from the root bone's local position; the bar keeps its own
            // height.
            pos.x = m_rootBone.localPosition.x;
            pos.z = m_rootBone.localPosition.z;
            m_bloodBar.go.transform.localPosition = pos;
            m_bloodBar.Update();
        }
    }

    /// <summary>
    /// 设置震动
    /// </summary>
    void SetShake()
    {
        // A scheduled callback switches the shake off after a delay of 300 in the scheduler's
        // units; each hit registers its own reset.
        CameraController.Instance.shake = 0.2f;
        Scheduler.RegisterEvent(300f, () =>
        {
            CameraController.Instance.shake = 0;
        });
    }

    /// <summary>
    /// 攻击玩家
    /// </summary>
    private void Damage()
    {
        // 扣魅力值
        int value = damage - Player.Instance.playerInfo.def;
        // At least 1 damage: a monster damage of 20 against a player defense of 25 still deals 1.
        value = Mathf.Max(value, 1);
        // When Item.Damage returns false, no shake, hurt count or attack sound follows.
        if (!Item.Damage(-value))
        {
            return;
        }

        SetShake();

        // 统计被击次数
        Singleton<KupaoData>.Instance.numHurts++;

        // 怪物攻击音效
        AudioManager.PlayAudio(m_monsterData.snd_attack);
    }

    /// <summary>
    /// 受击
    /// </summary>
    private void Hurt()
    {
        // Hit value plus the rage buff minus the scaled defense, at least 1: 30 + 5 - 10 = 25.
        // Health can drop below zero, and the bar's setter clamps the ratio.
        int value = m_hurtValue + (int)Singleton<KupaoData>.Instance.buffParms.rage - defense;
        value = Mathf.Max(value, 1);
        m_hp -= value;

        AudioManager.PlayAudio(m_monsterData.snd_hurt);
        Utils.LoadAutoFreeEffect1(m_monsterData.effect_hurt, m_rootBone.position);

        if (m_bloodBar != null)
        {
            // This only sets the target fill; BloodBar.Update animates the bar toward it.
            m_bloodBar.percent = m_hp * 1.0f / hpMax;
        }
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public void Die()
    {
        Utils.LoadAutoFreeEffect1(m_monsterData.effect_die, m_rootBone.position);
        AudioManager.PlayAudio(m_monsterData.snd_die);

        // 移除物品
        if (m_item.subType == ItemDef.SubTypes.Monster01)
        {
            // 击杀怪物召唤物
            var pos = m_rootBone.position;
            // The summon callback receives a point 12 units further along +z than the root bone.
            pos.z += 12f;
            BossController.Instance.bossScript.OnSummonMonsterKilled(pos);
        }
        else
        {
            // 金币
            Singleton<KupaoData>.Instance.AddItems(m_item.itemId);
            // 统计怪物击杀数
            Singleton<KupaoData>.Instance.numKillMonsters++;
            // 该角色击杀怪物数
            if (!Player.Instance.isKing)
            {
                // The per-character kill count is skipped while Player.Instance.isKing is true.
                Singleton<KupaoData>.Instance.AddPlayerChangeBodyKillMonster(Player.Instance.baseId, 1);
            }

            // 可爱怪物死亡特效
            Singleton<AssetMgr>.Instance.LoadEffect("role_guaiwuguangqiudown_effect01", prefab =>
            {
                var effect = ObjectPool.Spawn(prefab);
                effect.transform.position = m_rootBone.position;
                Utils.SafeGetComponent<AutoRecycle>(effect).RecycleDelay(2f);
            }, false);

            // Utils.Rnd(1, 4) picks the suffix of the effect name. This effect is instantiated,
            // not spawned from the pool, and gets no AutoRecycle here.
            Singleton<AssetMgr>.Instance.LoadEffect("monster_die_ball_fx_0" + Utils.Rnd(1, 4), prefab =>
            {
                var effect = Utils.Instantiate(prefab, LayerDefine.Instance.Effects);
                effect.transform.position = m_rootBone.position;
            }, false);
        }
    }

    /// <summary>
    /// 血条
    /// </summary>
    class BloodBar
    {
        private GameObject m_go;
        private Transform m_bar;
        /// <summary>
        /// Target fill from 0 to 1; the bar's x scale moves toward it in Update instead of jumping.
        /// </summary>
        private float m_percent = 1;

        public BloodBar(GameObject go)
        {
            m_go = go;
            m_bar = Utils.Find(m_go.transform, "xuetiao_02");
            m_bar.localScale = Vector3.one;
            m_percent = 1;
        }

        public GameObject go { get { return m_go; } }

        public bool show
        {
            get { return m_go.activeSelf; }
            set { m_go.SetActive(value); }
        }

        /// <summary>
        /// Clamped to 0..1, so negative health shows an empty bar.
        /// </summary>
        public float percent { set { m_percent = Mathf.Max(0f, Mathf.Min(1f, value)); } }

        public void Update()
        {
            // 更新血量
            float x = m_bar.localScale.x;
            // The bar moves at most 10 scale units per second: going from 1 to 0.4 takes about
            // 0.06 s.
            x = Mathf.MoveTowards(x, m_percent, Time.deltaTime*10);
            m_bar.localScale = new Vector3(x, m_bar.localScale.y, m_bar.localScale.z);
        }

        public void Reset()
        {
            // Resets both the shown scale and the target, so the bar starts full with no
            // animation.
            m_bar.localScale = Vector3.one;
            m_percent = 1;
        }
    }

}
