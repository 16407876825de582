using UnityEngine;

/// <summary>
/// A map item. Touching the runner, a scene prop is picked up (counted, scored, its buffs used)
/// and an obstacle without an ObstacleAi hurts the runner; an ObstacleAi decides its own hits.
/// </summary>
public class Item : MonoBehaviour
{
    private const float AttractSpeed = 40;
    private const int ObstacleDamage = 5;

    public bool isIntegrated;

    public bool isAttracted;

    [SerializeField] int m_itemId;

    private ConfigItemData m_config;
    private ConfigMapObjectData m_data;
    private Transform m_cachedTr;
    private BoxCollider m_boxCollider;
    private ObstacleAi m_ai;

    /// <summary>
    /// Made from the model of the record's item, async, at its lane, height and z under parent.
    /// </summary>
    public static bool Create(ConfigMapObjectData data, Transform parent, System.Action<Item> onCreated)
    {
        ConfigItemData cid = ConfigItemDataMgr.Get(data.item_id);
        if (string.IsNullOrEmpty(cid.model))
            return false;

        Singleton<AssetMgr>.Instance.LoadItem(cid.model, delegate(GameObject prefab)
        {
            // The pieces may have been cleared while it loaded.
            if (parent == null)
                return;
            Item item = Utils.Instantiate(prefab, parent).GetComponent<Item>();
            item.m_data = data;
            item.transform.localPosition = new Vector3((data.track - 1) * Singleton<SceneHelper>.Instance.trackWidth, data.y, data.z);
            item.Init();
            onCreated(item);
        });
        return true;
    }

    /// <summary>
    /// Hurts the runner by -value; refused while it is dead or invincible, and a shield takes the
    /// hit instead.
    /// </summary>
    public static bool Damage(int value)
    {
        Player player = Player.Instance;
        if (player.hp <= 0 || player.HasBuffs(Buff.Types.God))
            return false;

        if (player.hasShield)
        {
            player.AddShield(-1);
            return false;
        }

        player.AddHp(value);
        return true;
    }

    /// <summary>
    /// The score of the last kill of a combo: its damage share times the kills in a row.
    /// </summary>
    public static int ComboScore { get { return Singleton<KupaoData>.Instance.comboScore; } }

    /// <summary>
    /// A kill adds to the combo, a monster that survives ends it.
    /// </summary>
    public static void DoCombo(bool kill, int scoreAdd, int dmgRate)
    {
        KupaoData kd = Singleton<KupaoData>.Instance;
        kd.combo = kill ? kd.combo + 1 : 0;
        kd.comboScore = GetUnComboScore(scoreAdd, dmgRate) * kd.combo;
        kd.maxCombo = Mathf.Max(kd.maxCombo, kd.combo);
    }

    /// <summary>
    /// scoreAdd times the share of hp taken, up to all of it: 50% of 10 gives 5.
    /// </summary>
    public static int GetUnComboScore(int scoreAdd, int dmgRate)
    {
        return scoreAdd * Mathf.Min(dmgRate, 100) / 100;
    }

    public ConfigMapObjectData data { get { return m_data; } }

    public int itemId { get { return m_itemId; } }

    public ItemDef.SubTypes subType { get { return m_config.sub_type; } }

    /// <summary>
    /// The lane it stands on, as Player.curTrack.
    /// </summary>
    public int track { get { return Mathf.RoundToInt(cachedTr.position.x / Singleton<SceneHelper>.Instance.trackWidth); } }

    public Transform cachedTr { get { return m_cachedTr; } }

    public BoxCollider boxCollider { get { return m_boxCollider; } }

    void Awake()
    {
        m_cachedTr = transform;
        m_config = ConfigItemDataMgr.Get(m_itemId);
        m_boxCollider = GetComponent<BoxCollider>();
        m_ai = GetComponent<ObstacleAi>();
    }

    void Update()
    {
        if (isAttracted)
            m_cachedTr.position = Vector3.MoveTowards(m_cachedTr.position, Player.Instance.CenterPoint.position, AttractSpeed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform != Player.Instance.cachedTr)
            return;

        if (m_config.type == ItemDef.Types.SceneProp)
        {
            KupaoData kd = Singleton<KupaoData>.Instance;
            kd.AddItems(m_itemId);
            if (m_data != null)
                kd.AddScore(m_data.score_add);
            ItemDef.Use(m_config, false);
            Remove();
        }
        else if (m_config.type == ItemDef.Types.Obstacle && m_ai == null && Damage(-ObstacleDamage))
        {
            ++Singleton<KupaoData>.Instance.numHurts;
        }
        else if (m_ai is MonsterAi && Player.Instance.isAttack)
        {
            Player.Instance.Hit((MonsterAi)m_ai);
        }
        else if (m_config.type == ItemDef.Types.Trigger && subType == ItemDef.SubTypes.BossPortal)
        {
            Module<KupaoModeMgr>.Instance.KupaoMode.transmit = IKupaoMode.TransmitTypes.Boss;
            Remove();
        }
    }

    public void Init()
    {
        isAttracted = false;
        gameObject.SetActive(true);
        if (m_ai != null)
            m_ai.Init();
    }

    public void Remove()
    {
        if (m_ai != null)
            m_ai.Remove();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Whether a magnet of these flags draws it: bit 1 coins, bit 2 the other scene props.
    /// </summary>
    public bool IsAttract(int flags)
    {
        if (m_config.type != ItemDef.Types.SceneProp)
            return false;
        return (flags & (subType == ItemDef.SubTypes.GoldCoin ? 1 : 2)) != 0;
    }
}
