public class ItemDef
{
    /// <summary>
    /// 使用一次物品
    /// </summary>
    public static bool Use(ConfigItemData cid, bool checkDeduct = true, bool addBuff = true)
    {
        // 使用前先判断是否有物品
        if (checkDeduct)
        {
            // Stock is checked before anything is granted, so an empty or negative count returns
            // false with no deduction and no buffs applied.
            var num = GameData.GetItemNum(cid.id);
            if (num <= 0)
            {
                return false;
            }
            // Exactly one unit is deducted per call, even when the item carries several buffs.
            GameData.AddItem(cid.id, -1);
        }

        // 添加buff
        if (addBuff)
        {
            // Every buff listed on the item is applied in array order. With checkDeduct false,
            // this grants the buffs without touching stock.
            for (var i = 0; i < cid.buffs.Length; i++)
            {
                Player.Instance.AddBuff(cid.buffs[i]);
            }
        }
        return true;
    }

    public static bool Use(int itemId, bool checkDeduct = true, bool addBuff = true)
    {
        // This overload and the next only look up config and forward. Whatever Get returns for an
        // unknown id goes to Use unchecked.
        return Use(ConfigItemDataMgr.Get(itemId), checkDeduct, addBuff);
    }

    public static bool Use(Types type, SubTypes subType, bool checkDeduct = true, bool addBuff = true)
    {
        return Use(ConfigItemDataMgr.Get(type, subType), checkDeduct, addBuff);
    }

    /// <summary>
    /// 角色id
    /// </summary>
    public static int RoleTypeToId(SubTypes subType)
    {
        // Anything outside Role1..Role7 maps to 0 before the switch runs, so Gift1 and Gift2,
        // which follow Role7, also give 0.
        if (subType < SubTypes.Role1 || subType > SubTypes.Role7)
        {
            return 0;
        }
        switch (subType)
        {
            // The ids run consecutively, so Role1 (31) maps to 10001 and Role7 (37) maps to 10007.
            case SubTypes.Role1: return 10001;
            case SubTypes.Role2: return 10002;
            case SubTypes.Role3: return 10003;
            case SubTypes.Role4: return 10004;
            case SubTypes.Role5: return 10005;
            case SubTypes.Role6: return 10006;
            case SubTypes.Role7: return 10007;
            default: return 0;
        }
    }

    /// <summary>
    /// 类型
    /// </summary>
    public enum Types
    {
        InitProp = 1,       // 初始道具
        SceneProp,          // 场景道具
        Obstacle,           // 障碍道具
        Trigger,            // 触发器
        Debris,             // 碎片
        Assets,             // 购买资产
        VipCards,           // VIP卡
    }

    /// <summary>
    /// 子类型
    /// </summary>
    public enum SubTypes
    {
        // 初始道具
        DoubleScore = 1,    // 道具双倍积分
        HpExtra = 2,        // 魅力值提升
        EnergyFill = 3,     // 能量槽填充

        // 场景道具
        CoinConv = 1,       // 金币兑换
        /// <summary>
        /// Sub-type values restart in each group, so one number means different things depending on
        /// Types. For example, CoinConv, Speedup and RoleDebris all equal 1.
        /// </summary>
        LotusConv,          // 金莲兑换
        Magnet,             // 磁铁
        Propeller,          // 螺旋桨
        SkillDrug,          // 个人技能增强药剂
        AttackBack = 9,     // 连击回随机
        GoldCoin = 11,      // 金币
        GoldCoinBig,        // 大金币
        Lotus,              // 金莲
        LotusBig,           // 大金莲
        TiLi,               // 体力
        TiLiBig,            // 大体力
        Frog,               // 青蛙
        GoldCoinBox,        // 金箱子
        RedSpirit = 43,     // 红精灵
        BlueSpirit,         // 蓝精灵
        GreenSpirit,        // 绿精灵
        WhiteSpirit,        // 白精灵
        Spawn = 99,         // 刷道具

        // 触发器
        Speedup = 1,        // 加速
        BossPortal,         // Boss传送门
        RewardPortal,       // 奖励传送门
        BossAttack,         // Boss攻击
        JumpPad,            // 弹力点
        SkyboxSwitch,       // 天空盒切换器
        BossWarning,        // Boss预警
        RainbowEnd,         // 云端彩虹

        // 碎片
        RoleDebris = 1,     // 角色碎片

        // 资产
        Statue = 50,        // 石像
        Monster01,          // 怪石像
        Monster02,          // 铁球怪
        Monster03,          // 旋风怪
        Monster04,          // 手炮怪
        Monster05,          // 钩子怪
        /// <summary>
        /// Lurker (11) has the same value as GoldCoin. Compare a sub-type only together with its
        /// Types.
        /// </summary>
        Lurker = 11,        // 潜伏者
        IronBall = 28,      // 铁球
        ElectricityDrill,   // 电钻
        CrashCar = 36,      // 撞车
        Truck,              // 卡车

        // 角色
        Role1 = 31,
        Role2,
        Role3,
        Role4,
        Role5,
        Role6,
        Role7,
        Gift1,              // 礼物1
        Gift2,              // 礼物2
    }
}
