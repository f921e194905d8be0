//道具类型
public enum PropType
{
    /// <summary>
    /// Different members and values from EnumDataDef.PropType; casting a value of one to the other
    /// keeps only the number, so Coin (1) becomes an unnamed EnumDataDef.PropType value.
    /// </summary>
    None = 0,
    Coin = 1,
    MagentInvisible = 2,
    Coin_X2 = 3,
    Invincible = 4,
    AiSimpleness = 15,
    FinishLevel = 116,
    TaskPoint = 133,
    GiftPoint = 134,
    MagentProp = 231,
    ShieldProp = 235,
    Watermelon = 237,
    Strawberry = 238,
    Banana = 239,
    SetSky = 242,
    AccProp = 243,
    SlowDownProp = 244,
    SlideLane = 245,
    CameraDirt = 246,
    Obstacle = 259,
    EnergyProp = 260,
    CarVirtualWaypoint = 261,
    CarIntelligent = 262,
    EnergyStation = 263,
    RestoreVehicle = 264,
    FlightVehicle = 265,
    AIVirtualWaypoint = 266,
    EnForceCoinProp = 267,
    LightningProp = 268,
    AddTimeProp = 269,
    MixPowerBelt = 270,
    ControlAircraft = 271,
    FollowAircraft = 272,
    RoleSurprised = 273,
    CameraSandstorm = 274,
    CameraType = 406,
    CrazyFinish = 407,
    Right = 1000,
    Left = 1001,
    EnergyTip = 2000,
}

//道路类型
public enum RoadType
{
    None = 0,
    StraightRoad = 1,
    DoubleRoad = 2,
    SlideRoad = 3,
    InterruptedRoad = 4,
    ClimbRoad = 5,
    LoopRoad = 6,
    StropRoad = 7,
    SpiralRoad = 8,
    FlickRoad = 9,
}

public enum Robot2Behaviour
{
    None = 0,
    Idle = 1,
    Left = 2,
    Right = 3,
    Jump = 4,
    JumpLeft = 5,
    JumpRight = 6,
    Back = 7,
    Forward = 8,
    Die = 9,
}

//角色技能
public enum RoleSkills
{
    None = 0,
    Magent = 1,
    Invincible = 2,
    Coin_X2 = 3,
    Acc = 4,
    Score_X2 = 5,
    Shield = 6,
    DoubleJump = 7,
    Stop = 8,
    EnForceCoin = 9,
    Dead = 10,
}

public enum SEHEffectType
{
    UI = 0,
    Game = 1,
}

public enum ScriptEditor
{
    None = 0,
    Static = 1,
    MoveLeft = 2,
    MoveRight = 3,
    MoveForward = 4,
    CutLeft = 5,
    CutRight = 6,
    HorizontalLeft = 7,
    HorizontalRight = 8,
}

public enum ScriptState
{
    /// <summary>
    /// Repeats ScriptEditor's motions shifted up by 3 (MoveLeft is 2 there and 5 here,
    /// HorizontalRight 8 there and HorizontalToRight 11 here), so converting between the two needs
    /// adding 3, not a plain cast.
    /// </summary>
    None = 0,
    Idle = 1,
    Start = 2,
    Next = 3,
    Static = 4,
    MoveLeft = 5,
    MoveRight = 6,
    MoveForward = 7,
    CutToLeft = 8,
    CutToRight = 9,
    HorizontalToLeft = 10,
    HorizontalToRight = 11,
}

public enum SectionLogicMode
{
    Normal = 0,
    All = 1,
}

public enum SkillElementConsume
{
    /// <summary>
    /// ConsumeGold, ConsumeDiamond and ConsumeRMB hold the same numbers as owngold, owndiamond and
    /// sdkPayment in DLPropDataName; WhatIsThis = 10 also appears in SkillElementState, but as a
    /// separate type.
    /// </summary>
    ConsumeNothing = 0,
    WhatIsThis = 10,
    ConsumeGold = 20004,
    ConsumeDiamond = 20005,
    ConsumeRMB = 20008,
}

public enum SkillElementState
{
    InUse = 1,
    DisUse = 2,
    WhatIsThis = 10,
}

//任务统计类型
public enum TaskCalType
{
    /// <summary>
    /// Fly = 4 is declared after Trampoline = 7, yet Enum.GetValues returns value order, putting
    /// Fly before Distance; 2 and 3 are unnamed.
    /// </summary>
    None = 0,
    Coin = 1,
    Distance = 5,
    HitObstacle = 6,
    Trampoline = 7,
    Fly = 4,
    Sprint = 8,
    BigBoll = 9,
    Cannon = 10,
    Boss = 11,
}

public enum TaskPanelTab
{
    /// <summary>
    /// None is 3, not 0, so default(TaskPanelTab) is Daily rather than None.
    /// </summary>
    Daily = 0,
    Grow = 1,
    Achieve = 2,
    None = 3,
}

public enum TaskStyle
{
    None = 0,
    KillBoss = 1,
    DriveAcc = 2,
    HitCar = 3,
    Gold = 4,
    Jump = 5,
    DriveTime = 6,
    DriveLength = 7,
    Oil = 8,
    Collisions = 9,
    Avoid = 10,
    Finish = 11,
    Copper = 12,
    Silver = 13,
    TGold = 14,
    Diamond = 15,
    Crystal = 16,
    Totem = 17,
    Lamp = 18,
}

public enum UIButtonDotMode
{
    Using = 1,
    Get = 2,
    Stronger = 3,
}

public enum UseInScope
{
    /// <summary>
    /// Only one member, UIScope = 1, so the default value 0 is unnamed.
    /// </summary>
    UIScope = 1,
}
