using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base stats from SEHCharacterData plus the upgrade values of a CMCarBase. A CommonGetData,
/// GetAIRandCarBase or GetAISetCarBase call must come first, or every Get...Value except GetColSlow
/// throws on a null mInfoBase.
/// </summary>
public class SEHCharacterUseData  {
	private List<int> mListDataCar = new List<int>();
	private CMCarBase mInfoBase;
	private bool mIsPlayer;

	public SEHCharacterUseData (){


	}
    public SEHCharacterUseData (SEHCharacterData _data){
        fMoveSpeed = _data.fMoveSpeed;
        fAccSpeed = _data.fAccSpeed;
        fSpeedUpValue = _data.fSpeedUpValue;
        fOvertakeValue = _data.fOvertakeValue;
        fBeginSpeedUpValue = _data.fBeginSpeedUpValue;
        fClickSpeedUpValue = _data.fClickSpeedUpValue;
		fColSlowValue = _data.fColSlowValue;
    }
	/// <summary>
	/// 获取基础信息
	/// </summary>
	/// <param name="carId">Car identifier.</param>
	public void CommonGetData( int carId){
		mInfoBase = RCPlayerData.Instance.GetCMCarBase(CommonGetCarId(carId));
	}
    //最大速度
    public float fMoveSpeed { get; set; }
    //加速度
    public float fAccSpeed { get; set; }
    //点到极限加速度
    public float fSpeedUpValue  { get;  set; }
    //超车加速度
    public float fOvertakeValue { get;  set; }
    //起飞加速度
    public float fBeginSpeedUpValue  { get; set; }
    //点击加速度
    public float fClickSpeedUpValue  { get;  set; }
    //碰撞减速度
    public float fColSlowValue { get; set; }

	/// <summary>
	/// 取数据加成后的最大速度
    /// 获得最大速度 
	/// </summary>
    /// <returns>The max speed.</returns>
	public float GetMaxSpeed(){
        // Base plus upgrade, scaled by GetTempMax, which is 1 at present, e.g. (20 + 5) * 1 = 25.
        return (fMoveSpeed + mInfoBase.GetSpeedVal()) * GetTempMax();
	}
    /// <summary>
    /// 取数据加成后的加速度
    /// 获得加速度
    /// </summary>
    /// <returns>The acceleration.</returns>
	public float GetAcceSpeed(){
		return fAccSpeed + mInfoBase.GetAcceVal ();
	}
    /// <summary>
    /// 取数据加成后的点到极限加速度
    /// 获得nk加速度
    /// </summary>
    /// <returns>The speed up value.</returns>
	public float GetSpeedUpValue(){
		// The limit, overtake, take-off and click boosts each add the same NO2 upgrade value to
		// their own base.
		return fSpeedUpValue + mInfoBase.GetNO2Val();
	}
    /// <summary>
    /// 获得超车加速度
    /// </summary>
    /// <returns>The overtake value.</returns>
	public float GetOvertakeValue(){
        return fOvertakeValue + mInfoBase.GetNO2Val();
	}
    /// <summary>
    /// 获得起飞加速度
    /// </summary>
    /// <returns>The begin speed up value.</returns>
    public float GetBeginSpeedUpValue() {
        return fBeginSpeedUpValue + mInfoBase.GetNO2Val();
    }
    /// <summary>
    /// 获得点击加速度
    /// </summary>
    /// <returns>The click speed up value.</returns>
    public float GetClickSpeedUpValue() {
        return fClickSpeedUpValue + mInfoBase.GetNO2Val();
    }

    /// <summary>
    /// 获得碰撞减速值
    /// </summary>
    /// <returns>The col slow.</returns>
    public float GetColSlow() {
        // Collision slowdown gets no upgrade bonus.
        return fColSlowValue;
    }

	/// <summary>
	/// Maps a character id to the key of the first CMCarData whose pCharacterId matches it, or 0 if
	/// none does. The key list is filled once per instance on first use.
	/// </summary>
	int CommonGetCarId( int characterId){
		if (mListDataCar.Count < 1) {
			mListDataCar.AddRange (ConfigDataT<CMCarData>.dataMap.Keys);
		}
		int carId = 0;
		for (int i = 0, max = mListDataCar.Count; i < max; i++) {
			if (ConfigDataT<CMCarData>.dataMap [mListDataCar [i]].pCharacterId == characterId) {
				carId = mListDataCar [i];
				break;
			}
		}
		return carId;
	}
	/// <summary>
	/// 取AI随机基础信息
	/// </summary>
	/// <param name="carId">Car identifier.</param>
	/// <param name="level">Level.</param>
	public  void GetAIRandCarBase( int carId,  int level){
		mInfoBase = RCPlayerData.Instance.GetRandomCMCarBase (level, CommonGetCarId( carId));
	}
	/// <summary>
	/// 取AI设置的基础信息
	/// </summary>
	/// <param name="_carId">AI 角色id</param>
    /// <param name="_speedLvl">Ai 设置的速度等级</param>
    /// <param name="_accLvl">Ai 设置的加速度等级</param>
    /// <param name="_no2Lvl">Ai 设置的No2等级</param>
    /// <param name="_defLvl">Ai 设置的防御等级</param>
	public  void GetAISetCarBase( int _carId, int _speedLvl = 1, int _accLvl = 1, int _no2Lvl = 1, int _defLvl = 1){
		mInfoBase = RCPlayerData.Instance.GetCMCarBaseSetData (CommonGetCarId( _carId),_speedLvl, _accLvl, _no2Lvl, _defLvl);
	}

    //是否是玩家
    public bool pIsPlayer {
        set { mIsPlayer = value; }
    }

	float GetTempMax(){
		return 1;
	}

	
}
