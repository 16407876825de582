using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    static Item[] Items(int itemId)
    {
        // Returns every Item under the Items layer whose itemId matches, in search order; the
        // result is empty when none match, so callers use FirstOrDefault or Any on it.
        return LayerDefine.Instance.Items.GetComponentsInChildren<Item>().Where(i => i.itemId == itemId).ToArray();
    }

    static Transform[] Effects(string name)
    {
        // Only children that are active themselves count, and names match by prefix, so
        // "item_missile" also matches a child named "item_missile_left".
        Transform effects = LayerDefine.Instance.Effects;
        return Enumerable.Range(0, effects.childCount).Select(effects.GetChild).Where(t => t.gameObject.activeSelf && t.name.StartsWith(name)).ToArray();
    }

    /// <summary>Lays an item on the right lane ahead, as a map object.</summary>
    static Item Place(GameHost host, int itemId, float ahead)
    {
        // z is absolute: it is the runner's current z plus ahead, so with the runner at 100 and
        // ahead 40 the item is created at 140.
        ConfigMapObjectData data = new ConfigMapObjectData { item_id = itemId, track = 2, z = Player.Instance.cachedTr.position.z + ahead, score_add = 10 };
        Item made = null;
        Item.Create(data, LayerDefine.Instance.Items, i => made = i);
        // Two frames pass before the item is returned; made stays null if Item.Create has not
        // called back by then.
        host.Execute("frames 2");
        return made;
    }

    internal static MonsterAi Lay(GameHost host, float ahead)
    {
        return Place(host, 501, ahead).GetComponent<MonsterAi>();
    }

    /// <summary>Steps to the monster's lane and taps as it comes within 6 metres.</summary>
    internal static void Attack(GameHost host, Item monster)
    {
        Player player = Player.Instance;
        // Each step moves one lane toward the monster's track and taps "click drag" once the z gap
        // is under 6. The loop ends on the first hit, when hp drops below hpMax, not when the
        // monster dies.
        Play.Until(host, () =>
        {
            if (player.curTrack != monster.track)
                host.Execute(player.curTrack < monster.track ? "key RightArrow" : "key LeftArrow");
            if (monster.cachedTr.position.z - player.cachedTr.position.z < 6)
                host.Execute("click drag");
            return monster.GetComponent<MonsterAi>().hp < monster.GetComponent<MonsterAi>().hpMax;
        });
    }

    [Fact]
    public void BossPortalMovesTheRunToTheBossWhoseMissilesHitALaneAndWhoseSummonsKilledBeatIt()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        host.Execute("key LeftArrow");
        Play.Until(host, () => BossController.Instance.bossScript != null);
        Assert.Equal("Skybox_field", Skyboxes.Instance.curSkybox);
        // The precision argument 1 compares to one decimal place, so the boss must be 195 ahead to
        // within about 0.05.
        Assert.Equal(195, BossController.Instance.bossScript.transform.position.z - player.cachedTr.position.z, 1);

        Play.Until(host, () => Effects("item_missile_left").Length > 0);
        // The first child of the boss's "target" must sit at x = -2.5, and the crater effect
        // checked below lands at that same x and costs the runner exactly one hp.
        Assert.Equal(-2.5f, BossController.Instance.bossScript.transform.Find("target").GetChild(0).position.x, 3);
        int hp = player.hp;
        Play.Until(host, () => Effects("role_daodankeng_effect01").Length > 0);
        Assert.Equal(-2.5f, Effects("role_daodankeng_effect01")[0].position.x);
        Assert.Equal(hp - 1, player.hp);

        Item left = null;
        // The first 502 item seen is kept as left and skipped in the loop below, which waits three
        // times for another living 502 and hits it.
        Play.Until(host, () => (left = Items(502).FirstOrDefault()) != null);
        for (int kills = 0; kills < 3; ++kills)
        {
            Play.Until(host, () => Items(502).Any(i => i != left && i.GetComponent<MonsterAi>().hp > 0));
            Attack(host, Items(502).First(i => i != left && i.GetComponent<MonsterAi>().hp > 0));
        }
        Play.Until(host, () => BossController.Instance.bossIsDead);
        Play.Until(host, () => host.Show().Contains("boss_win"));
        // After the win text the sky returns to Skybox_city, transmit is None and no 502 item
        // remains. The run then moves on: after one second z is past 370 and more than 10 beyond
        // where it was.
        Play.Until(host, () => Skyboxes.Instance.curSkybox == "Skybox_city");
        Assert.Equal(IKupaoMode.TransmitTypes.None, Module<KupaoModeMgr>.Instance.KupaoMode.transmit);
        Assert.Empty(Items(502));
        float z = player.cachedTr.position.z;
        host.Execute("wait 1");
        Assert.True(player.cachedTr.position.z > 370);
        Assert.True(player.cachedTr.position.z > z + 10);
    }

    [Fact]
    public void BossStopsOnceTheRunnerIsDead()
    {
        GameHost host = Play.ToRun();
        host.Execute("key LeftArrow");
        Play.Until(host, () => BossController.Instance.bossScript != null);
        // After the boss appears, Item.Damage(-10) is called and btn_giveup is clicked. Four
        // seconds later no active effect name starts with item_missile, so the boss has stopped
        // firing.
        Item.Damage(-10);
        host.Execute("click btn_giveup");
        host.Execute("wait 4");
        Assert.Empty(Effects("item_missile"));
    }

    [Fact]
    public void ManualSkillSlowsTimeProtectsAndHidesTheHudUntilItsEffectEndsThenCooldownBlocksAndUsesAreBought()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        // The label lb_num starts at 3. One click gives a count of 1, time scale 0.5, God but not
        // Propeller, and hides btn_skill until the effect ends.
        Assert.Contains("lb_num \"3\"", host.Show());
        host.Execute("click btn_skill");
        host.Execute("frames 2");
        Assert.Equal(1, Singleton<KupaoData>.Instance.numSkillTimes);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(player.HasBuffs(Buff.Types.God));
        Assert.False(player.HasBuffs(Buff.Types.Propeller));
        Assert.DoesNotContain("btn_skill", host.Show());

        Play.Until(host, () => host.Show().Contains("btn_skill"));
        // Once the button is back, time scale is 1, speedRatio1 is 1.5 and the label reads 2. A
        // click during the cooldown leaves the count at 1, while lb_cd shows 20 to 24.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1.5f, player.speedRatio1);
        Assert.Contains("lb_num \"2\"", host.Show());
        host.Execute("click btn_skill");
        Assert.Equal(1, Singleton<KupaoData>.Instance.numSkillTimes);
        Assert.Matches("lb_cd \"2[0-4]\"", host.Show());

        // With cooldown and uses forced to 0, a click shows the checked text. After btn_ok and
        // PurchaseSuc, skillTimes is 3 and the use count is still 1.
        player.skill.cdSeconds = 0;
        player.skillTimes = 0;
        host.Execute("click btn_skill");
        Assert.Contains("支付未完成", host.Show());
        host.Execute("click btn_ok");
        PluginResponse.Instance.PurchaseSuc("40060802#1");
        Assert.Equal(3, player.skillTimes);
        Assert.Equal(1, Singleton<KupaoData>.Instance.numSkillTimes);
    }

    [Fact]
    public void AutoSkillAppliesItsBuffsAtOnce()
    {
        // This fact starts from Play.ToMain(10003) and reaches the run through the shop. The skill
        // then gives Magnet and coinsRatio 2 at once, with time scale left at 1.
        GameHost host = Play.ToMain(10003);
        host.Execute("drag drag 40");
        host.Execute("wait 1.1");
        Play.ToRun(Play.ToShop(host));
        host.Execute("click btn_skill");
        Assert.True(Player.Instance.HasBuffs(Buff.Types.Magnet));
        Assert.Equal(2, Singleton<KupaoData>.Instance.buffParms.coinsRatio);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MonstersWarnAttackTheRunnersLaneAndAreHurtToRunAwayOrDieScoringAndCounting()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        KupaoData data = Singleton<KupaoData>.Instance;
        host.Execute("key RightArrow");
        MonsterAi a = Lay(host, 40);
        GameObject bar = a.transform.Find("xuetiao").gameObject;
        Assert.False(bar.activeSelf);
        Play.Until(host, () => bar.activeSelf);
        // The "xuetiao" child becomes active only when the monster is 29 to 30 ahead. Its attack
        // later takes the runner from 10 to 9 hp and counts one hurt.
        Assert.InRange(a.transform.position.z - player.cachedTr.position.z, 29, 30);
        Play.Until(host, () => player.hp < 10);
        Assert.Equal(9, player.hp);
        Assert.Equal(1, data.numHurts);

        MonsterAi b = Lay(host, 40);
        // extra is score minus distance before the hit, so the check below measures only what the
        // hit added: 8 to 10 points.
        float extra = data.GetTotalScore() - data.GetTotalDistance();
        Attack(host, b.GetComponent<Item>());
        host.Execute("frames 1");
        // One hit leaves b with hp 5 and running away, and the runner keeps 9 hp.
        Assert.Equal(5, b.hp);
        Assert.True(b.isRunaway);
        Assert.InRange(data.GetTotalScore() - data.GetTotalDistance() - extra, 8, 10);
        Assert.Equal(9, player.hp);
        Play.Until(host, () => !b.gameObject.activeSelf);

        // With buff 31001 (bp.rage 50 in the cases below) the attack kills c. That adds one kill,
        // one coin and an itemDatas entry for 501, counts the kill under key 10001 and shows the
        // death effect.
        player.AddBuff(31001);
        MonsterAi c = Lay(host, 40);
        int coins = data.GetTotalCoins();
        Attack(host, c.GetComponent<Item>());
        Play.Until(host, () => !c.gameObject.activeSelf);
        Assert.Equal(1, data.numKillMonsters);
        Assert.Equal(coins + 1, data.GetTotalCoins());
        Assert.Contains(data.itemDatas, d => d.id == 501);
        Assert.Equal(1, data.playerChangeBodyKillMonsterDatas[10001]);
        Assert.NotEmpty(Effects("monster_die_ball_fx_0"));
        Assert.Equal(9, player.hp);
    }

    [Fact]
    public void TunnelTogglesTheSkyTheStoreyBossKeepsAheadFiringAndBackdropAndSignsFollow()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        host.Execute("key LeftArrow");
        Piece[] pieces = GameObject.Find("Stage").GetComponentsInChildren<Piece>();
        Transform tunnel = pieces.First(p => p.data.view == "piece/tunnel01").transform;
        host.Execute("frames 1");
        // After one frame sign1 copies the main camera's rotation, while sign2 stays at a fixed
        // Euler(15, 0, 0).
        Assert.Equal(Camera.main.transform.rotation, tunnel.Find("sign1").rotation);
        Assert.Equal(Quaternion.Euler(15, 0, 0), tunnel.Find("sign2").rotation);

        host.Execute("wait 2.2");
        Transform storey = StoreyBoss.Instance.transform.parent;
        // 2.2 s in, the storey boss is 150 ahead and an explosion effect is active. The lift's
        // local y is between 1 and 5, and the backdrop sits exactly 10 above it.
        Assert.Equal(150, StoreyBoss.Instance.transform.position.z - player.cachedTr.position.z, 3);
        Assert.NotEmpty(Effects("role_daodanbaozha_effect01"));
        float lift = storey.Find("lift").localPosition.y;
        Assert.InRange(lift, 1, 5);
        Assert.Equal(lift + 10, storey.Find("backdrop").localPosition.y, 3);

        Transform ui = SingletonMonoBehaviour<GameMgr>.Instance.GUIRoot;
        Play.Until(host, () => player.cachedTr.position.z > 102);
        // Past z 102 the skybox object is inactive and the interlude UI clone exists; 2.1 s later
        // the clone is gone. Past 302 the sky is back and the boss is again 150 ahead.
        Assert.False(Skyboxes.Instance.gameObject.activeSelf);
        Assert.NotNull(ui.Find("ui_tunnel_interlude(Clone)"));
        host.Execute("wait 2.1");
        Assert.Null(ui.Find("ui_tunnel_interlude(Clone)"));
        Play.Until(host, () => player.cachedTr.position.z > 302);
        Assert.True(Skyboxes.Instance.gameObject.activeSelf);
        Assert.Equal(150, StoreyBoss.Instance.transform.position.z - player.cachedTr.position.z, 3);
        // The storey piece laid again is the pooled one, and its missiles still explode.
        Assert.Same(storey, StoreyBoss.Instance.transform.parent);
        Assert.NotEmpty(Effects("role_daodanbaozha_effect01"));
    }

    [Fact]
    public void EachBuffTypeHasItsEffectEndingUndoesItEndBuffsAreQueuedAndBonusesLengthenBuffs()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        Player.PlayerInfo info = player.playerInfo;
        KupaoData.BuffParms bp = Singleton<KupaoData>.Instance.buffParms;
        // Each case gives a buff id, a reader, the value while the buff runs and the value after
        // Destroy. For the hp cases the reader packs max and current hp: 1010 is 10 and 10, and
        // 1515 is 15 and 15.
        var cases = new (int id, Func<float> read, float on, float off)[]
        {
            (26001, () => bp.scoreRatio2, 2, 1), (29001, () => bp.scoreRatio3, 2, 1),
            (28001, () => bp.coinsRatio2, 2, 1), (30001, () => Time.timeScale, 0.5f, 1),
            (31001, () => bp.rage, 50, 0), (34001, () => bp.rageTimeAdd, 3, 0),
            (32001, () => bp.extraScoreAdd, 0.1f, 0), (33001, () => bp.extraCoinsAdd, 0.1f, 0),
            (36001, () => bp.magnetTimeAdd, 3, 0), (37001, () => bp.shieldTimeAdd, 3, 0),
            (41001, () => info.hp * 100 + player.hp, 1515, 1010), (44001, () => info.hp * 100 + player.hp, 1212, 1010),
            (45001, () => info.atk, 120, 100), (46001, () => info.def, 60, 50),
        };
        foreach (var c in cases)
        {
            Buff buff = Buff.Create(c.id);
            buff.Start();
            Assert.Equal(c.on, c.read(), 3);
            buff.Destroy();
            Assert.Equal(c.off, c.read(), 3);
        }

        Item.Damage(-5);
        player.AddBuff(27001);
        // Checked values: 27001 brings hp to 8 and 35001 brings it to 10. 24001 applied twice
        // raises both max and current hp to 12.
        Assert.Equal(8, player.hp);
        player.AddBuff(35001);
        Assert.Equal(10, player.hp);
        player.AddBuff(24001);
        player.AddBuff(24001);
        Assert.Equal(12, info.hp);
        Assert.Equal(12, player.hp);

        player.AddBuff(23001);
        Item.Damage(-12);
        // With 23001 held, the damage sets time scale to 0 at once. One frame later hp is 12
        // again, time scale is 1, btn_giveup is absent, and neither Revive nor God is present; God
        // appears only a frame after that.
        Assert.Equal(0, Time.timeScale);
        host.Execute("frames 1");
        Assert.Equal(12, player.hp);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("btn_giveup", host.Show());
        Assert.False(player.HasBuffs(Buff.Types.Revive));
        Assert.False(player.HasBuffs(Buff.Types.God));
        host.Execute("frames 1");
        Assert.True(player.HasBuffs(Buff.Types.God));

        // Bonuses lengthen later buffs: rage 5 + 3 s, magnet 8 + 3 s.
        host.Execute("key RightArrow");
        player.AddBuff(34001);
        player.AddBuff(31001);
        player.AddBuff(36001);
        player.AddBuff(11001);
        // Rage lasts from 7.9 s to 8.1 s, which matches 5 + 3, and bp.rage goes back to 0 when it
        // ends. Magnet lasts from 10.9 s to 11.1 s in total, which matches 8 + 3.
        host.Execute("wait 7.9");
        Assert.True(player.HasBuffs(Buff.Types.Rage));
        host.Execute("wait 0.2");
        Assert.False(player.HasBuffs(Buff.Types.Rage));
        Assert.Equal(0, Singleton<KupaoData>.Instance.buffParms.rage);
        host.Execute("wait 2.8");
        Assert.True(player.HasBuffs(Buff.Types.Magnet));
        host.Execute("wait 0.2");
        Assert.False(player.HasBuffs(Buff.Types.Magnet));
    }

    [Fact]
    public void BuffsActOnTheItemsAhead()
    {
        GameHost host = Play.ToRun();
        Player player = Player.Instance;
        KupaoData data = Singleton<KupaoData>.Instance;
        host.Execute("key RightArrow");
        bool CoinAt(Item item)
        {
            // True when an active 201 item stands at exactly the same position as the given item.
            return Items(201).Any(c => c.gameObject.activeSelf && c.cachedTr.position.Equals(item.cachedTr.position));
        }

        MonsterAi monster = Lay(host, 20);
        player.AddBuff(40001);
        host.Execute("frames 2");
        // 40001 makes the monster 20 ahead run away. 19001 hides the 202 item and leaves a 201 in
        // its place, while 22001 hides the 301 item 15 ahead and leaves none.
        Assert.True(monster.isRunaway);
        Item magnet = Place(host, 202, 20);
        player.AddBuff(19001);
        host.Execute("frames 2");
        Assert.False(magnet.gameObject.activeSelf);
        Assert.True(CoinAt(magnet));
        Item truck = Place(host, 301, 15);
        player.AddBuff(22001);
        host.Execute("frames 2");
        Assert.False(truck.gameObject.activeSelf);
        Assert.False(CoinAt(truck));

        int coins = data.GetTotalCoins();
        player.AddBuff(21001);
        host.Execute("wait 5");
        // Five seconds of 21001 add exactly 6 coins, and WaterWall has ended by then. 20001 then
        // hides a new 301 item, leaves a 201 in its place, and the runner keeps 10 hp.
        Assert.Equal(coins + 6, data.GetTotalCoins());
        Assert.False(player.HasBuffs(Buff.Types.WaterWall));
        truck = Place(host, 301, 15);
        player.AddBuff(20001);
        host.Execute("frames 2");
        Assert.False(truck.gameObject.activeSelf);
        Assert.True(CoinAt(truck));
        Assert.Equal(10, player.hp);
    }
}
