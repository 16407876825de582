using System.Collections.Generic;

/// <summary>
/// Stand-in until the Run issue: only the members its callers need.
/// </summary>
public class KupaoData
{
    public class BuffParms
    {
        public float coinsRatio;
        public float scoreRatio;
        public float magnetTimeAdd;
        public float shieldTimeAdd;
        public float rage;
        public float extraCoinsAdd;
        public float extraScoreAdd;
        public float settlementCoinAdd;
        public float settlementScoreAdd;
    }

    public BuffParms buffParms;

    public float monsterHpRatio;

    public float monsterAtkRatio;

    public float monsterDefRatio;

    public int infinteEnterBossCnt;

    public int taskKillBossCnt;

    public int numHurts;

    public int numKillMonsters;

    public int numJumps;

    public int numRolls;

    public int numSkillTimes;

    public int maxCombo;

    public int numBlueChangeBody;

    public int numGreenChangeBody;

    public int numRedChangeBody;

    public List<ItemData> itemDatas;

    public Dictionary<int, int> playerChangeBodyDatas;

    public Dictionary<int, int> playerChangeBodyKillMonsterDatas;

    public int GetTotalScore()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public int GetTotalCoins()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public float GetTotalDistance()
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void AddItems(int itemId)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void AddBeatBackMonsters(int itemId, int num, int score)
    {
        throw new System.NotImplementedException("Run issue");
    }

    public void AddPlayerChangeBodyKillMonster(int heroId, int num)
    {
        throw new System.NotImplementedException("Run issue");
    }
}
