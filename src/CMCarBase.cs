using UnityEngine;

/// <summary>
/// 游戏用基础车，记录车辆各种属性等级属性
/// </summary>
public class CMCarBase
{

    #region ---  字段属性

    /// <summary>
    /// 车辆id
    /// </summary>
    public int pId { get;  set; }

    /// <summary>
    /// 当前速度等级
    /// </summary>
    public int pCurSpeedLvl { get; set; }

    /// <summary>
    /// 当前加速度等级
    /// </summary>
    public int pCurAcceLvl { get; set; }

    /// <summary>
    /// 加速器等级
    /// </summary>
    public int pCurNO2Lvl { get; set; }

    /// <summary>
    /// 当前防御等级
    /// </summary>
    public int pCurDefLvl { get; set; }

    #endregion

    #region  ---  方法

    /// <summary>
    /// 获取最大速度等级
    /// </summary>
    /// <returns></returns>
    public int GetMaxSpeedLvl()
    {
        // pId must already be a key in the loaded CMCarData map, or every getter here fails on
        // lookup.
        return ConfigDataT<CMCarData>.dataMap[pId].pMaxSpeedLvl;
    }

    /// <summary>
    /// 获取最大加速度等级
    /// </summary>
    /// <returns></returns>
    public int GetMaxAcceLvl()
    {
        return ConfigDataT<CMCarData>.dataMap[pId].pMaxAcceLvl;
    }

    /// <summary>
    /// 获取最大加速器等级
    /// </summary>
    /// <returns></returns>
    public int GetMaxNO2Lvl()
    {
        return ConfigDataT<CMCarData>.dataMap[pId].pMaxNO2Lvl;
    }

    /// <summary>
    /// 获取最大防御等级
    /// </summary>
    /// <returns></returns>
    public int GetMaxDefLvl()
    {
        return ConfigDataT<CMCarData>.dataMap[pId].pMaxDefLvl;
    }

    /// <summary>
    /// 获取当前速度值
    /// </summary>
    /// <returns></returns>
    public float GetSpeedVal()
    { 
        // The current level is used directly as an index into the configured value table, so level
        // 0 reads the first entry, and every level must stay below the table's length. Upgrades
        // should therefore be capped by GetMaxSpeedLvl before being stored.
        return ConfigDataT<CMCarData>.dataMap[pId].pGetSpeedVal[pCurSpeedLvl];
    }

    /// <summary>
    /// 获取当前加速度值
    /// </summary>
    /// <returns></returns>
    public float GetAcceVal()
    { 
        // The acceleration level indexes the acceleration value table the same way, so it must
        // stay within that table's bounds.
        return ConfigDataT<CMCarData>.dataMap[pId].pGetAcceVal[pCurAcceLvl];
    }

    /// <summary>
    /// 获取当前加速器值
    /// </summary>
    /// <returns></returns>
    public float GetNO2Val()
    { 
        // The boost level indexes its value table directly and needs the same bounds.
        return ConfigDataT<CMCarData>.dataMap[pId].pGetNO2Val[pCurNO2Lvl];
    }

    /// <summary>
    /// 获取当前防御值
    /// </summary>
    /// <returns></returns>
    public float GetDefVal()
    { 
        return ConfigDataT<CMCarData>.dataMap[pId].pGetDefVal[pCurDefLvl];
    }

    /// <summary>
    /// 获取升级费用
    /// </summary>
    /// <returns></returns>
    public string GetUpCost()
    {
        return ConfigDataT<CMCarData>.dataMap[pId].pUpCost[pId];
    }

    #endregion
}
