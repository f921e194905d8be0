using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Counters kept for task progress, one group for each task type named in the comments above it.
/// </summary>
public class TaskLagicSaveInfo
{
	// PASS_COUNT
	public int pEndPoint; // Complete x(number)-time marathon-mode

	// KILL_MASTER
	public int KillMasterNum; // kill The master 

	// JUMP_COUNT
	public int SingleJumprNum; //  Jump times
	public int MultJumprNum; // Multistage jump times

	// MAGNET_USE  HUGE_USE  FLY_USE
	public int MagnetUseNum; //use magnet times
	public int HugeUseNum; //use huge times
	public int FlyUseNum; //use fly times

	// KILL_BARRICADE
	public int KillObstacle; //Knock over x (number) of obstacles

	// BOUND_COUNT
	public int BoundCount; // Each game in remote-mode or race-mode, if at a point in time the player is two or more steps ahead of the player's rival, we call this a single-bound

	// GOLD_STARS_NUM
	public int GoldStarNum; // Number of gold star score-stars got during the race
	public int SilverStarNum; // Number of silver star score-stars got during the race
	public int CopperStarNum; // Number of copper star score-stars got during the race
}

public class RandomLogic
{
	public RandomLogic()
	{
		
	}

	/// <summary>
	/// Returns count distinct values from [start, end) by partial Fisher-Yates: each pick is
	/// swapped to the end of the shrinking range so it can't repeat. Example: start 3, end 8, count
	/// 2 gives two different values from 3 to 7.
	/// </summary>
	public List<int> RandomArray(int start, int end, int count)
	{

		// count must not be more than end - start, or r.Next(0, 0) returns 0 and the index -1
		// throws.
		int remainCount = end - start;
		int[] _array = new int[remainCount];
		List<int> _resultArray = new List<int>();
		// Seeded from day of year plus minute, so calls in the same minute of the same day give
		// the same picks.
		System.Random r = new System.Random(DateTime.Now.DayOfYear + DateTime.Now.Minute);

		//数组数值初始化
		for (int i = 0; i < remainCount; i++)
		{
			_array[i] = i + start;
		}


		//交换
		for (int i = 0; i < count; i++)
		{
			int randomIndex = r.Next(0, remainCount);
			_resultArray.Add(_array[randomIndex]);
			int temp = _array[randomIndex];
			_array[randomIndex] = _array[remainCount - 1];
			_array[remainCount - 1] = temp;
			remainCount--;
		}

		return _resultArray;
	}

	public bool RandomArrayContain(List<int> _randomArray, int num)
	{
		// A null or empty list never contains num.
		if (_randomArray == null || _randomArray.Count == 0)
		{
			return false;
		}
		foreach (int i in _randomArray)
		{
			if (i == num)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True only for a list with at least one entry; otherwise it logs a warning.
	/// </summary>
	public bool RandomArrayEffect(List<int> _randomArray)
	{
		if (_randomArray == null || _randomArray.Count == 0)
		{
			Logger.Warning("TaskLogic RandomArray Data Null");
			return false;
		}
		return true;
	}
}
