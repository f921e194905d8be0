/*
 * Static flags, shared globally, for the range colour-change prop and the range bomb prop.
 */
using UnityEngine;

public class PropFunction
{
    public static bool pIsUseRangeChange { get; set; } //使用范围变色道具

    public static bool pIsUseRangeBomb { get; set; } //是否使用范围爆破道具
}
