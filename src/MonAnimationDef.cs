/*
 * Trigger-name constants for the monster animation states, one per state class of the same name.
 * Animator triggers are matched by these exact strings.
 */
using UnityEngine;

public class MonAnimationDef
{
    //攻击1
    public const string Attack_1FSM = "Attack_1";
    //攻击2
    public const string Attack_2FSM = "Attack_2";
    //攻击3
    public const string Attack_3FSM = "Attack_3";
    //受击
    public const string BehitFSM = "Behit";
    //死亡
    public const string DieFSM = "Die";

    //嘲讽
    public const string TauntFSM = "Taunt";

    //等待
    public const string StandFSM = "Stand";
}
