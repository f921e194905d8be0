/*
 * Declares integer-backed enums for the EnumDataDef namespace: character and vehicle animation
 * states, audio kinds, shop, activity and gift pages, prop and item ids, in-game info codes,
 * scoring, task and tip kinds. Every member is given an explicit number, so values already stored
 * or sent keep their meaning when members are reordered or added. None of the enums carries logic,
 * and a value converted to int is just the number written on its member. Several enums start above
 * 0, which leaves default(T), the value of any unset field, without a name.
 */
namespace EnumDataDef
{
    //角色动画状态
    public enum AnimState
    {
        /// <summary>
        /// Values run 0 to 16 with no gaps, so casting any int from 0 to 16 gives a named state,
        /// and Normal is what an unset field holds.
        /// </summary>
        Normal = 0,
        Run = 1,
        Down = 2,
        Drop1 = 3,
        Drop2 = 4,
        Dash = 5,
        Magnet = 6,
        Shield = 7,
        Jump = 8,
        Behit = 9,
        Win = 10,
        Attacking = 11,
        SpringUp = 12,
        /// <summary>
        /// Enum.Parse and Enum.TryParse match names case-sensitively unless told to ignore case, so
        /// the text "Bed1" does not parse to bed1.
        /// </summary>
        bed1 = 13,
        bed2 = 14,
        FlyLeft = 15,
        FlyRight = 16,
    }

    public enum AudioType
    {
        BgMusic = 0,
        Sound = 1,
    }

    public enum DLActivityPage
    {
        /// <summary>
        /// Numbering starts at 1, so default(DLActivityPage) is 0, which ToString prints as "0" and
        /// Enum.IsDefined reports as undefined; the same holds for every enum here whose first
        /// value is above 0.
        /// </summary>
        Activity01 = 1,
        Activity02 = 2,
        Activity03 = 3,
        Activity04 = 4,
        Activity05 = 5,
    }

    public enum DLPropDataName
    {
        /// <summary>
        /// Ids run consecutively from 20001 to 20030 and then jump to 20105 to 20107; casting any
        /// other int, for example 20050, is legal but yields an unnamed value.
        /// </summary>
        ownshield = 20001,
        ownmagnet = 20002,
        ownsprint = 20003,
        owngold = 20004,
        owndiamond = 20005,
        ownenergy = 20006,
        ownboxstar = 20007,
        sdkPayment = 20008,
        ownTotem = 20009,
        u = 20010,
        ownfreereborn = 20011,
        ownAward = 20012,
        ownPhoneBill = 20013,
        q = 20014,
        ownEgg = 20015,
        phone10Bill = 20016,
        phone30Bill = 20017,
        phone50Bill = 20018,
        phone100Bill = 20019,
        ownDoll = 20020,
        jingdong300Bill = 20021,
        jingdong1000Bill = 20022,
        h = 20023,
        g = 20024,
        f = 20025,
        e = 20026,
        d = 20027,
        c = 20028,
        ownFreeHp = 20029,
        a = 20030,
        prop_YellowStar = 20105,
        prop_OrangeStar = 20106,
        prop_BlueStar = 20107,
    }

    public enum DLShopPage
    {
        /// <summary>
        /// DLShopPage and MSShopPage agree on 1 to 3, then differ at 4 (EnergyPage against
        /// PowerPage), while XCShopPage already differs at 3, so a page number only means something
        /// together with its own enum type.
        /// </summary>
        GiftPage = 1,
        RolePage = 2,
        PropPage = 3,
        EnergyPage = 4,
        WeiXinPage = 5,
    }

    public enum DeadType
    {
        FrontColliderDead = 0,
        OutOfRoadDead = 1,
        HpLessDead = 2,
    }

    public enum EUI_TYPE
    {
        Normal = 0,
        Modal = 1,
        Tips = 2,
    }

    public enum EndlessTaskType
    {
        /// <summary>
        /// Runs 1 to 14 with no gaps; parsing from text needs the exact spellings, such as Bouns.
        /// </summary>
        MonsterKill = 1,
        Jump = 2,
        DoubleJump = 3,
        MagnetCnt = 4,
        GrowBigCnt = 5,
        SprintCnt = 6,
        ObDestroy = 7,
        Bouns = 8,
        BalloonGain = 9,
        Distance = 10,
        GoldenStar = 11,
        SilverStar = 12,
        CopperStar = 13,
        Score = 14,
    }

    public enum GameBattleSpaceInfo
    {
        CommonMonster = 0,
        ChallengeBoss = 1,
    }

    public enum GameInMode
    {
        /// <summary>
        /// Consecutive from 1001 to 1015, so subtracting 1001 maps them onto 0 to 14;
        /// ModeSafeDriver, for example, becomes 11.
        /// </summary>
        ModeGameInfoScore = 1001,
        ModeSilverStarInfo = 1002,
        ModeGoldStarInfo = 1003,
        ModeKillMaster = 1004,
        ModeKillBoss = 1005,
        ModelCaseoff = 1006,
        ModeLock = 1007,
        ModeDestroyOb = 1008,
        ModeFightSpace = 1009,
        ModeCrazyClick = 1010,
        ModeCrazyRewar = 1011,
        ModeSafeDriver = 1012,
        ModeGoldScore = 1013,
        ModePigScore = 1014,
        ModeSilverScore = 1015,
    }

    public enum GameMode
    {
        Rush = 0,
        Endless = 1,
        Battle = 2,
        Joy = 3,
        RushShow = 4,
        EndlessShow = 5,
        BattleShow = 6,
        JoyShow = 7,
    }

    public enum GameOtherInfo
    {
        /// <summary>
        /// Sparse codes between 3002 and 3215, so walking the numeric range hits mostly unnamed
        /// values; Enum.GetValues returns just the 25 named ones, in ascending order.
        /// </summary>
        KillMaster = 3002,
        LessBlood = 3011,
        RoleDeath = 3021,
        PropUpdate = 3031,
        RunDistance = 3040,
        RoleAppear = 3041,
        BounsGroup = 3081,
        BossAppear = 3090,
        BossHd = 3100,
        BossDead = 3101,
        TaskAppear = 3110,
        ModeBarInfo = 3120,
        BarInfo = 3121,
        TaskInfo = 3122,
        PropInfo = 3123,
        FirstBarInfo = 3125,
        SecondBarInfo = 3126,
        ScoreOb = 3201,
        SilverStarOb = 3202,
        GoldStarOb = 3203,
        KillMasterOb = 3204,
        DestroyOb = 3208,
        GoldCoinOb = 3213,
        BalloonOb = 3214,
        SilverCoinOb = 3215,
    }

    public enum GameSpaceStateInfo
    {
        Normol = 0,
        BattleSpace = 1,
        EndLessSpace = 2,
    }

    public enum GiftPackage
    {
        /// <summary>
        /// Starts at 2, so both 0 and 1 are unnamed; from there the values run to 17 without gaps.
        /// </summary>
        DajinBi = 2,
        JinBiGift = 3,
        XiaoZuanShi = 4,
        BigZuanShi = 5,
        ZuanshiGift = 6,
        ShouChongGift = 7,
        UnlockHANA = 8,
        WanShengGift = 9,
        ChongGuanGift = 10,
        XinShouGift = 11,
        UnlockZomKong = 12,
        LimitedTimeGift = 13,
        FiveLevelUpdate = 14,
        ReSurrection = 15,
        RevealerAgain = 16,
        SprintGift = 17,
    }

    public enum GiftState
    {
        /// <summary>
        /// Nagative = 0 is the default an unset field holds; the other members run 1 to 25 without
        /// gaps.
        /// </summary>
        Nagative = 0,
        PassSelectUIGfit1 = 1,
        PassSelectUIGfit2 = 2,
        PassWinBronzeGift = 3,
        PassWinSilverGift = 4,
        PassWinGoldGift = 5,
        PassWinUnFreeGift = 6,
        DailySignGift = 7,
        CharacterUIFirstOpenGfit = 8,
        PetUIFirstOpenGift = 9,
        FirstPassPropGift = 10,
        FirstPassPropSecondGift = 11,
        SecondPassPropGift = 12,
        SecondPassPropSecondGift = 13,
        ThirdPassPropGift = 14,
        ThirdPassSecondPropGift = 15,
        FourthPassPropGift = 16,
        FourthPassPropSecondGift = 17,
        DiamondAndGiftUnEnough = 18,
        ThirdPassFirstWinGift = 19,
        EnterSecondPassGift = 20,
        MaxLevelUpGift = 21,
        CharaterFeiFei = 22,
        CharaterChaorenqiang = 23,
        CharacterBobi = 24,
        CharacterXiaodaidai = 25,
    }

    public enum GoodItemType
    {
        /// <summary>
        /// NULL is an ordinary member with value 0 and is the default; being a value type, a
        /// GoodItemType is never a null reference.
        /// </summary>
        NULL = 0,
        Prop = 1,
        Role = 2,
        Gold = 3,
        Diamond = 4,
        Key = 5,
        Material = 6,
    }

    public enum INFOSTYPE
    {
        ROLE = 0,
        VEHICLE = 1,
    }

    public enum MSAnimState
    {
        None = 0,
        Normal = 1,
        TurnLeft = 2,
        TurnRight = 3,
        Idle = 4,
        Drive = 5,
        Crash = 6,
        SprintStart = 7,
        JumpStart = 8,
        Die = 9,
    }

    public enum MSPropName
    {
        /// <summary>
        /// Two separate ranges: Shield, Magnet and Sprint take 1 to 3, the rest lie between 20023
        /// and 20123, with 20115 to 20123 consecutive.
        /// </summary>
        Shield = 1,
        Magnet = 2,
        Sprint = 3,
        ARPoint = 20023,
        Coin = 20026,
        Energy = 20111,
        Finish = 20115,
        Start = 20116,
        StartBoss = 20117,
        FinishBoss = 20118,
        GasStation = 20119,
        CalRoadStart = 20120,
        CalRoadStop = 20121,
        CalRoadRestart = 20122,
        CarHP = 20123,
    }

    public enum MSRoadType
    {
        None = 0,
        Normal = 1,
        CycleRole = 2,
        UseForCycle = 3,
        ForeverCycle = 4,
        StartBreakCycle = 5,
        InGameBreakCycle = 6,
        SuperA = 7,
        SuperB = 8,
        GASRoad = 9,
        ProgramRoad = 10,
        ProgramRoadRandom = 11,
    }

    public enum MSShopPage
    {
        GiftPage = 1,
        RolePage = 2,
        PropPage = 3,
        PowerPage = 4,
    }

    public enum OnlineActivity
    {
        OnlineDay = 1,
        RoundZhuanPan = 2,
        CubeZhuanPan = 3,
        Exchange = 4,
        OnlineTime = 5,
        GoldenEggs = 6,
        SummerActivity = 7,
    }

    public enum PackageJumpState
    {
        Normal = 0,
        GameOver = 1,
    }

    public enum PropDataName
    {
        /// <summary>
        /// Ids form blocks 10001-10046, 11011-11034 and 54001-54004 with holes inside them; 10004
        /// and 11018, for instance, have no member.
        /// </summary>
        GoldStar = 10001,
        SilverStar = 10002,
        BronzeStar = 10003,
        HeartInGame = 10005,
        Lock = 10018,
        Gold = 10027,
        Diamond = 10029,
        OwnGold = 10041,
        OwnDiamond = 10042,
        OwnReborn = 10043,
        OwnTotem = 10046,
        SmallDiamond = 11011,
        BigDiamond = 11012,
        SuperDiamond = 11013,
        GGPackage = 11014,
        MonkeyPackage = 11015,
        PetPackage = 11016,
        SuperManPackage = 11017,
        FeiFeiPackage = 11019,
        TeacherPackage = 11020,
        StupidPackage = 11021,
        Bill10 = 11031,
        Bill30 = 11032,
        Bill50 = 11033,
        Bill100 = 11034,
        OwnCarrot = 54001,
        OwnDonuts = 54002,
        OwnCake = 54003,
        OwnChocolate = 54004,
    }

    public enum PropType
    {
        /// <summary>
        /// Shares its name with the global PropType in GameEnums.cs; a bare PropType resolves by
        /// the referring code's namespace and using directives, so qualify it wherever both are
        /// visible.
        /// </summary>
        Gold = 8,
        Key = 10,
        Blood = 2005,
        MpProp = 2006,
        Sprint1K = 2007,
        Magnet = 2008,
        Sprint = 2009,
    }

    public enum ReBornState
    {
        NoFree = 0,
        Free = 1,
    }

    public enum ReBornType
    {
        Energy = 1,
        HP = 2,
    }

    public enum ScoreType
    {
        /// <summary>
        /// Values 0 to 19 without gaps, so the count of members, 20, is the highest value plus one.
        /// </summary>
        SprintTime = 0,
        GorwTime = 1,
        MagnetTime = 2,
        Kills = 3,
        Falls = 4,
        Fired = 5,
        HitBySmoke = 6,
        BreakBox = 7,
        BreakIce = 8,
        BreakStone = 9,
        GainFlyPro = 10,
        LevelFinish = 11,
        TotalDistance = 12,
        TotalScore = 13,
        Bouns = 14,
        Jumps = 15,
        DoubleJumps = 16,
        BattleFieldCount = 17,
        BossDefeatCount = 18,
        BarriersDestroy = 19,
    }

    public enum ShopDetailNumType
    {
        /// <summary>
        /// The tens part follows the number word that begins each name: Five are 51-54, Six 61-68,
        /// Seven 71-74, Eight 81-86, Nine 91-93, and the 101-104 group opens with TenFireFree.
        /// </summary>
        FiveReborn = 51,
        FiveShield = 52,
        FiveFood = 53,
        FiveLevel = 54,
        SixSuperDiamond = 61,
        SixGGPackage = 62,
        SixMonkeyPackage = 63,
        SixPetPackage = 64,
        SixSuperManPackage = 65,
        SixFeiFeiPackage = 66,
        SixStupidPackage = 67,
        SixTeacherPackage = 68,
        SevenTeacherPackage = 71,
        SevenGGPackage = 72,
        SevenSuperManPackage = 73,
        SevenMonkeyPackage = 74,
        EightFire1 = 81,
        EightFire2 = 82,
        EightFire3 = 83,
        EightFire4 = 84,
        EightFire5 = 85,
        EightFire6 = 86,
        NnineCopperStarAward = 91,
        NineSilverStarAward = 92,
        NineGoldStarAward = 93,
        TenFireFree = 101,
        FireFreeTwo = 102,
        FireFreeThree = 103,
        PinkDogFireFree = 104,
    }

    public enum ShopPage
    {
        Physic = 1,
        Gold = 2,
        Diamond = 3,
        Gift = 4,
    }

    public enum SpecialSkills
    {
        GoldPercent = 1,
        SprintTime = 2,
        UnKnown = 3,
    }

    public enum TaskStateType
    {
        /// <summary>
        /// locking = 0 is the default, so an unset field reads as locking; the names are lowercase
        /// and must match exactly when parsed case-sensitively.
        /// </summary>
        locking = 0,
        runing = 1,
        finished = 2,
        gained = 3,
    }

    public enum TipType
    {
        /// <summary>
        /// Values 0 to 14 without gaps; Cancle and ConfirmCancle are spelled differently from
        /// BuyCancel, and name-based lookups need each exact spelling.
        /// </summary>
        Confirm = 0,
        Cancle = 1,
        ConfirmCancle = 2,
        Quit = 3,
        LockRole = 4,
        EndlessMode = 5,
        UnAwake = 6,
        Stupid = 7,
        DailyHad = 8,
        Congratulation = 9,
        HadGet = 10,
        Activity = 11,
        GameInsideBackQuit = 12,
        BuyCancel = 13,
        WeChatGift = 14,
    }

    public enum XCShopPage
    {
        GiftPage = 1,
        RolePage = 2,
        MoneyPage = 3,
        PowerPage = 4,
        ItemPage = 5,
    }
}
