/*
 * Shared enums for audio, camera, cars, monsters, guides, purchases, editor modes and other game
 * states. Members without explicit values count up from 0 in declaration order. Inserting or
 * reordering such a member changes the number of every later member wherever those numbers are
 * stored or compared. Members with explicit values keep their numbers whatever their order.
 */
using UnityEngine;

public enum AudioType
{
    BgMusic,
    Sound,
}

public enum CameraShakeType
{
    None,
    SpeedUp,
    SpeedUpLoop,
    Blast,
}

public enum CharacterAnim
{
    Move,
    Big,
    ToHit,
    BackHit,
    LeftHit,
    RightHit,
    Fire,
    Skill,
    Lightning,
}

/// <summary>
/// Starts at 1, so a default DLGameInfo value of 0 matches no named member.
/// </summary>
public enum DLGameInfo
{
    HP_S = 1,
    HP_Add = 2,
    Distance = 3,
    PropStar = 4,
    UIScore = 5,
}

/// <summary>
/// Values come in blocks of ten, with related variants numbered one after another inside a block:
/// Level5Score to Level8Score are 60 to 63, and Vehicle_Moto to Vehicle_SUV are 90 to 92. None is
/// 0, so an unset field reads as None.
/// </summary>
public enum DailyTaskStyle
{
    None = 0,
    Gold = 10,
    Energy = 20,
    FinishEndless = 30,
    FinishNormal = 31,
    Sprint = 40,
    Avoid = 50,
    Level5Score = 60,
    Level6Score = 61,
    Level7Score = 62,
    Level8Score = 63,
    EndlessDis = 70,
    AnyVehicleUp = 80,
    Vehicle_Moto = 90,
    Vehicle_Air = 91,
    Vehicle_SUV = 92,
    Role_XiongDa = 100,
    Role_LitXiong = 101,
    Role_Head = 102,
    Role_RoBot = 103,
    Role_NaYa = 104,
    VehicleBicycleMax = 110,
    VheicleMotoMax = 111,
    VheicleAirMax = 112,
    VheicleSUVMax = 113,
    VheicleIronMax = 114,
    VheicleScooterMax = 115,
    StarTotal = 120,
    StarThreeTotal = 130,
}

public enum EAiPointDir
{
    Up,
    Down,
    L1,
    L2,
    R1,
    R2,
}

/// <summary>
/// Each value is a distinct power of two from 1 to 32, so behaviours can be combined with bitwise
/// OR and tested with AND; for example Run | Jump is 10.
/// </summary>
public enum EAnimalBehaviour
{
    Stand = 1,
    Run = 2,
    Die = 4,
    Jump = 8,
    ChangeLine = 16,
    Escape = 32,
}

public enum EAnimalCarState
{
    Static,
    StartUp,
    Over,
}

public enum EAttackItemTriggerType
{
    TriggerMove,
    Automatic,
}

public enum EAudio_UIBtn
{
    None,
    Button,
    Button2,
}

/// <summary>
/// Uses the same numbers 1000 to 1004 for the same names as EMonsterState, so casting through int
/// between the two keeps the state name.
/// </summary>
public enum EBossLogicType
{
    Stand = 1000,
    Taunt = 1001,
    Attack = 1002,
    Dead = 1003,
    Enter = 1004,
}

public enum ECAR_MOTION
{
    None,
    ChangeLine,
    FlyAway,
}

public enum ECAR_TYPE
{
    None,
    Host,
    Obstacle,
    Bonus,
    BonusScoreCar,
    PoliceCar,
    BossCar,
}

public enum ECamLogicType
{
    None,
    Static,
    Normal,
    DivingBoard,
    SuperRun,
    Fly,
    Openning,
    CarGame,
    Scratch,
    Roulette,
}

public enum ECarState
{
    MaxSpeed,
    AccField,
    N2O,
    Trampoline,
    Invicible,
    Magnet,
    Gungo,
    RocketFires,
    Drift,
    DownThrust,
    FallDown,
    AirPlatform,
    ThrillingPass,
}

public enum EDieType
{
    Stop,
    Water,
    Fly,
}

public enum EEffectBtnShowType
{
    Normal,
    OneMore,
    Double,
    Appointment,
}

public enum EGameBeginStatus
{
    None,
    Show,
    Count3,
    Count2,
    Count1,
    Start,
    Destory,
}

public enum EGameMode
{
    UI,
    NormalGame,
    EndlessGame,
}

public enum EGamePanelType
{
    Game,
    Lottery,
}

/// <summary>
/// Values are implicit, so None is 0, GSMain is 1 and GSL2G is 13.
/// </summary>
public enum EGameState
{
    None,
    GSMain,
    GSLoading,
    GSSelect,
    GSGame,
    GSG2B,
    GSBattleSpace,
    GSB2G,
    GSEndless,
    GSE2B,
    GSB2E,
    GSLottery,
    GSG2L,
    GSL2G,
}

public enum EGameStateMessage
{
    None,
    Bomb,
}

public enum EGameType
{
    None,
    Fruit,
    Race,
    Endless,
}

public enum EGestureType
{
    None,
    Up,
    Down,
    Left,
    Right,
    DoubleTap,
}

/// <summary>
/// SuperStart (20003) is declared after Rocket but keeps its explicit value. 20007 to 20010 and
/// 20018 to 20023 have no member, so casting such a number gives an unnamed value.
/// </summary>
public enum EGlobalPropID
{
    Magent = 20001,
    Shield = 20002,
    Coin = 20004,
    Diamond = 20005,
    Physical = 20006,
    Reborn = 20011,
    Sprint = 20012,
    BigBoll = 20013,
    Cannon = 20014,
    Paraglider = 20015,
    DoubleCoin = 20016,
    Rocket = 20017,
    SuperStart = 20003,
    Battery = 20024,
    Exp = 20100,
}

public enum EGlobalResetDayInfo
{
    DayCollectCoin = 30001,
    DayCollectFruit = 30002,
    DayCollectAcceBelt = 30003,
    DayCollectFlyUp = 30004,
    DayCollectGreatStart = 30005,
    DayCollectLighting = 30006,
    DayCollectRankRaceTop = 30007,
    DayCollectEndlessDis = 30008,
    DayCollectUpCar = 30009,
    DayCollectAvoid = 30010,
    DayCollectFinishRace = 30011,
    DayCollectFinishEndless = 30012,
}

public enum EGuideGesture
{
    None,
    GUp,
    GDown,
    GLeft,
    GRight,
}

/// <summary>
/// None is -1 so that 0 belongs to Main; a default-initialized EGuideType is Main, not None.
/// </summary>
public enum EGuideType
{
    None = -1,
    Main = 0,
    Left = 1,
    Right = 2,
}

public enum EHttpResultType
{
    Success,
    Fail,
    Retry,
}

/// <summary>
/// Several names share a number (MonkeyPackage, RoleEDPackage and XCRoleTecChan are all 9), so
/// turning a value back into text yields only one of them, and a switch cannot give them separate
/// cases. Each Mirror_ member is its plain counterpart plus 100; for example DiamondBig 8 becomes
/// Mirror_DiamondBig 108.
/// </summary>
public enum EIAPAction
{
    Nothing = 0,
    ShieldPackage = 2,
    ChocolatePackage = 3,
    SmallDiamond = 4,
    BigDiamond = 5,
    SuperDiamond = 6,
    FullLevel = 7,
    GGPackage = 8,
    MonkeyPackage = 9,
    PetPackage = 10,
    SuperManPackage = 11,
    FeiFeiPackage = 12,
    StupidPackage = 13,
    TeacherPackage = 14,
    RoleEDPackage = 9,
    RoleJBNPackage = 10,
    RoleJYDPackage = 11,
    PropPackage = 12,
    FinishPackage = 13,
    DragonPackage = 14,
    RebornPackage = 1,
    SprintPackage = 2,
    EnergyPackage = 3,
    GoldSmallPackage = 4,
    GoldBigPackage = 5,
    DiamondSmall = 6,
    DiamondMiddle = 7,
    DiamondBig = 8,
    XCRoleTecChan = 9,
    XCRoleBaldHeadQiang = 10,
    XCMPackage = 11,
    ItemPackage = 12,
    AdvantureGift = 13,
    HeroAssmbly = 14,
    NewPackage = 15,
    LimitTimePackage = 16,
    WoPackage = 17,
    MMPackage = 18,
    EGPackage = 19,
    Mirror_RebornPackage = 101,
    Mirror_SprintPackage = 102,
    Mirror_EnergyPackage = 103,
    Mirror_GoldSmallPackage = 104,
    Mirror_GoldBigPackage = 105,
    Mirror_DiamondSmall = 106,
    Mirror_DiamondMiddle = 107,
    Mirror_DiamondBig = 108,
    Mirror_XCRoleTecChan = 109,
    Mirror_XCRoleBaldHeadQiang = 110,
    Mirror_XCMPackage = 111,
    Mirror_ItemPackage = 112,
    Mirror_AdvantureGift = 113,
    Mirror_HeroAssmbly = 114,
    Mirror_NewPackage = 115,
    Mirror_LimitTimePackage = 116,
    Mirror_WoPackage = 117,
    Mirror_MMPackage = 118,
    Mirror_EGPackage = 119,
}

/// <summary>
/// Integer division by 1000 gives 1 for every Regular variant and 2 for Dynamic.
/// </summary>
public enum EIAPCODE_TYPE
{
    Regular = 1000,
    Regular_A = 1001,
    Regular_B = 1002,
    Regular_C = 1003,
    Dynamic = 2000,
}

public enum EInputKey
{
    None,
    Left,
    Right,
    Forward,
    Back,
}

public enum EItemType
{
    Prop,
    Obstacle,
    Monster,
    BattleSpace,
    Gift,
    FinishProp,
    PhyObstacle,
    Pathing,
    Vehicle,
    Boss,
    GasStation,
    Animals,
    AnimalsCar,
}

/// <summary>
/// Move and TriggerMove are 2 and 3 here but 3 and 2 in EMONSTER3D_LOGIC, so converting between the
/// two enums by number does not keep the name.
/// </summary>
public enum EMONSTER2D_LOGIC
{
    None,
    Noob,
    Move,
    TriggerMove,
}

public enum EMONSTER3D_LOGIC
{
    None,
    Noob,
    TriggerMove,
    Move,
}

public enum EMonsterBehaviour
{
    Stand,
    RunAway,
    DropObstacle,
}

/// <summary>
/// Run (5001) lies outside the 1000 to 1004 block shared with EBossLogicType, so it has no
/// counterpart there.
/// </summary>
public enum EMonsterState
{
    Stand = 1000,
    Taunt = 1001,
    Attack = 1002,
    Dead = 1003,
    Enter = 1004,
    Run = 5001,
}

public enum EPHY_OBSTACLE_TYPE
{
    Box,
    Traffic_Cones,
    Gungo,
    AnimObstacle,
    AnimalObstacle,
    AnimalCarObstacle,
}

public enum EPlayerAnimator
{
    Idle,
    Drive,
    Run,
    Jump,
    Roll,
    LMove,
    RMove,
    LMoveOver,
    RMoveOver,
    Col,
    Die1,
    Die2,
    Die3,
    TurnAbout,
    SprintStart,
    SprintOver,
    End,
    Lost,
    Sec03,
    JumpStart,
    JumpOver,
    SpeedDown,
    Blast,
}

public enum EPurchaseItemType
{
    None,
    Money,
    Item,
    Level,
}

public enum ERaceHeadStatue
{
    None,
    Show,
    Move,
    Stop,
    Destroy,
}

public enum ERoadPass
{
    UpSide,
    DownSide,
    UpAndDownSide,
    NoPass,
}

public enum ERoleAniType
{
    Idle,
    Run,
}

public enum ERoleType
{
    None,
    Move,
    Jump,
    Stop,
}

public enum ESECTION_DATA_TYPE
{
    ItemGroup,
    RoadGroup,
    SceneryGroup,
}

public enum ESEHCharacterMotion
{
    None,
    Run,
    Die,
    PassGame,
    GameOver,
}

/// <summary>
/// Declared without public, so it is internal to its assembly. Each of the three rows, three
/// columns and two Cross members has its own bit from 2 to 256, so any set of them fits in one int;
/// no member takes the value 1.
/// </summary>
enum EScratchTick3x3
{
    None = 0,
    Row1 = 2,
    Row2 = 4,
    Row3 = 8,
    Col1 = 16,
    Col2 = 32,
    Col3 = 64,
    RightCross = 128,
    LeftCross = 256,
}

public enum ESmoothFollow
{
    None,
    PullFar,
    ResetPullFar,
}

public enum EToyType
{
    ADType,
    AwardType,
}

public enum ETutorialStep
{
    None,
    StartGame,
    SelectLevel,
    StartLevel,
    StartJump,
    StartAttack,
    FinishAll,
}

public enum EVehicle
{
    Car,
    Plane,
}

public enum EditItemType
{
    PickupProps,
    UseProps,
    Obstacles,
    Other,
    Gem,
}

public enum EditorMode
{
    Main,
    Assist,
}

public enum EditorRoadMode
{
    Normal,
    All,
}

public enum GCarState
{
    None,
    Sprint,
    Shield,
}

/// <summary>
/// Values are mostly three apart (Road1_0 0, Road1_1 3, Road1_2 6), but RoadMain is 19 and
/// RoadNormal is 100, so a member's number cannot be derived from its position.
/// </summary>
public enum LightMapID
{
    Road1_0 = 0,
    Road1_1 = 3,
    Road1_2 = 6,
    Road2_0 = 9,
    Road2_1 = 12,
    Road2_2 = 15,
    RoadB_0 = 18,
    RoadMain = 19,
    RoadW_0 = 27,
    RoadBefore = 30,
    RoadC_0 = 33,
    RoadC_2 = 39,
    RoadD_0 = 42,
    RoadD_2 = 48,
    RoadNormal = 100,
}

public enum MonEditor
{
    None,
    Attack1,
    Attack2,
    Attack3,
    BeHit,
    Die,
    Stand,
    Taunt,
    CloseTo,
    KeepAway,
    MoveAttack,
    MoveIdle,
    RotationIdle,
}

public enum MonState
{
    None,
    Idle,
    Attacked,
    BeAttacked,
    Die,
    MoveAttack,
    MoveIdle,
    RotationIdle,
    CloseTo,
    KeepAway,
}

public enum MonsterBehaviour
{
    None,
    Stand,
    Idle,
    Run,
    Die,
    Scare,
}

public enum PixelModelType
{
    D2,
    D3,
}
