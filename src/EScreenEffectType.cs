/*
 * Screen effect kinds with fixed ids 10001 to 10018, so their numbers stay stable when stored or
 * compared as integers.
 */
using UnityEngine;


public enum EScreenEffectType
{
    Smoke = 10001,
    Win = 10002,
    Injury = 10003,
    G2B = 10004,
    B2G = 10005,
    Skill = 10006,
    GameOpenning = 10007,
    Dash = 10008,
    N2O = 10009,
    SpeedLine = 10010,
    ScreenSpeedLine = 10011,
    GameStart = 10012,
    Gungo = 10013,
    Animal = 10014,
    N2OScreen = 10015,
    TwoMore = 10016,
    OneMore = 10017,
    ThrillingPass = 10018,
}
