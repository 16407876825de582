using System.Collections.Generic;

/// <summary>
/// The counters of the current run, started anew by Reset at each run's start. Score and coins are
/// scaled by the buff ratios when they are gained.
/// </summary>
public class KupaoData
{
    public class BuffParms
    {
        public float coinsRatio = 1;
        public float coinsRatio2 = 1;
        public float scoreRatio = 1;
        public float scoreRatio2 = 1;
        public float scoreRatio3 = 1;
        public float magnetTimeAdd;
        public float shieldTimeAdd;
        public float rage;
        public float rageTimeAdd;
        public float extraCoinsAdd;
        public float extraScoreAdd;
        public float settlementCoinAdd;
        public float settlementScoreAdd;
    }

    public BuffParms buffParms = new BuffParms();

    public float monsterHpRatio = 1;

    public float monsterAtkRatio = 1;

    public float monsterDefRatio = 1;

    public int infinteEnterBossCnt;

    public int taskKillBossCnt;

    public int numHurts;

    public int numKillMonsters;

    public int numJumps;

    public int numRolls;

    public int numSkillTimes;

    public int maxCombo;

    /// <summary>
    /// Kills in a row and the score of the last one (Item.DoCombo).
    /// </summary>
    public int combo;

    public int comboScore;

    public int numBlueChangeBody;

    public int numGreenChangeBody;

    public int numRedChangeBody;

    public List<ItemData> itemDatas = new List<ItemData>();

    public Dictionary<int, int> playerChangeBodyDatas = new Dictionary<int, int>();

    public Dictionary<int, int> playerChangeBodyKillMonsterDatas = new Dictionary<int, int>();

    private float m_score;

    private float m_coins;

    private float m_distance;

    public void Reset()
    {
        buffParms = new BuffParms();
        monsterHpRatio = monsterAtkRatio = monsterDefRatio = 1;
        infinteEnterBossCnt = taskKillBossCnt = numHurts = numKillMonsters = numJumps = numRolls = 0;
        numSkillTimes = maxCombo = combo = comboScore = numBlueChangeBody = numGreenChangeBody = numRedChangeBody = 0;
        itemDatas = new List<ItemData>();
        playerChangeBodyDatas = new Dictionary<int, int>();
        playerChangeBodyKillMonsterDatas = new Dictionary<int, int>();
        m_score = m_coins = m_distance = 0;
    }

    public int GetTotalScore()
    {
        return (int)m_score;
    }

    public int GetTotalCoins()
    {
        return (int)m_coins;
    }

    public float GetTotalDistance()
    {
        return m_distance;
    }

    /// <summary>
    /// Metres run; each metre scores one point.
    /// </summary>
    public void AddDistance(float metres)
    {
        m_distance += metres;
        AddScore(metres);
    }

    public void AddScore(float score)
    {
        m_score += score * buffParms.scoreRatio * buffParms.scoreRatio2 * buffParms.scoreRatio3;
    }

    public void AddCoins(int num)
    {
        m_coins += num * buffParms.coinsRatio * buffParms.coinsRatio2;
    }

    /// <summary>
    /// Counts one more of the item picked up or beaten; a coin or a beaten monster adds a coin.
    /// </summary>
    public void AddItems(int itemId)
    {
        ItemData data = itemDatas.Find(d => d.id == itemId);
        if (data == null)
            itemDatas.Add(new ItemData(itemId, 1));
        else
            ++data.num;

        ConfigItemData cid = ConfigItemDataMgr.Get(itemId);
        if (cid.type == ItemDef.Types.Obstacle || cid.type == ItemDef.Types.SceneProp && cid.sub_type == ItemDef.SubTypes.GoldCoin)
            AddCoins(1);
    }

    public void AddBeatBackMonsters(int itemId, int num, int score)
    {
        AddScore(score);
    }

    public void AddPlayerChangeBodyKillMonster(int heroId, int num)
    {
        int n;
        playerChangeBodyKillMonsterDatas.TryGetValue(heroId, out n);
        playerChangeBodyKillMonsterDatas[heroId] = n + num;
    }
}
