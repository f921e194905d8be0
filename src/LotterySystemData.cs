/*
 * Loads the lottery table through a lazily created shared instance and parses its text columns for
 * callers. Each getter looks up one column for a row id, and RefreshData reloads the same table.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotterySystemData : IData
{
	public static readonly string fileName;

	List<LuckDrawStruct> luckDrawStruct;

	private static LotterySystemData instance;
	public static LotterySystemData Instance 
	{
		get 
		{
			if (instance == null)
			{
				instance = new LotterySystemData ();
			}
			return instance;
		}
	}

	private LotterySystemData()
	{
		InitData ("Data/LotterySystemData");
	}

	/// <summary>  
	/// 刷新数据  
	/// </summary>  
	public void RefreshData()  
	{  
		InitData ("Data/LotterySystemData");
	}  

	public int GetAllRandom (int id)
	{
		var allRandom = Instance.GetProperty ("AllRandom", id);
		return int.Parse (allRandom);
	}

	public string[] GetRole (int id)
	{
		var role = Instance.GetProperty ("Role", id);
		return role.Split('|');
	}

	public string[] GetConsume (int id)
	{
		var consume = Instance.GetProperty ("Consume", id);
		return consume.Split(':');
	}

	public List<LuckDrawStruct> GetLotteryReward(int id)
	{
		// Item holds '|'-separated entries, each id:count:weight; "1001:2:50|1002:1:30" gives two
		// rewards, the first with id 1001, count 2 and weight 50.
		var rewardString = Instance.GetProperty ("Item", id);
		// A new list is made on each call, so later calls leave earlier results unchanged.
		luckDrawStruct = new List<LuckDrawStruct> ();
        string[] itemString = rewardString.Split('|');

        for (int i = 0; i < itemString.Count(); i++)
        {
            string[] itemGroup = itemString[i].Split(':');
			LuckDrawStruct reward = new LuckDrawStruct();
            reward.id = int.Parse(itemGroup[0]);
            reward.num = int.Parse(itemGroup[1]);
            reward.randNum = int.Parse(itemGroup[2]);
			luckDrawStruct.Add (reward);
        }
        return luckDrawStruct;
	}
}
