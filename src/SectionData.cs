using System;
using System.Collections.Generic;
using System.Linq;

public class SectionData
{
	private const int NormalLevel = 0;

	private const int SkyLevel = 1;

	private const int SubwayLevel = 2;

	private const int WaterLevel = 3;

	private static SectionData mInstance = null;

	public List<string> LevelScene;

	public List<string> OriginalLevelScene;

	public Dictionary<string, LevelIDData> LevelIDScene = new Dictionary<string, LevelIDData>();

	public Dictionary<string, RoadIDData> RoadIDScene = new Dictionary<string, RoadIDData>();

	public Dictionary<string, RoadIDData> RoadIDAssistScene = new Dictionary<string, RoadIDData>();

	public Dictionary<string, List<string>> RoadChainScene = new Dictionary<string, List<string>>();

	public Dictionary<string, List<string>> RoadChainAssistScene = new Dictionary<string, List<string>>();

	public Dictionary<string, UnitInfoDetail> UnitInfoScene = new Dictionary<string, UnitInfoDetail>();

	public Dictionary<string, UnitInfoDetail> UnitInfoAssistScene = new Dictionary<string, UnitInfoDetail>();

	public Dictionary<string, UnitPathData> UnitPathScene = new Dictionary<string, UnitPathData>();

	public Dictionary<string, UnitInfoDetail> MainUnitInfoScene = new Dictionary<string, UnitInfoDetail>();

	private int curSectionStyle;

	private int selectLevelID;

	private EditorMode SectionEditorMode;

	private EditorRoadMode SectionEditorRoadMode;

	public static SectionData Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new SectionData();
			}
			return mInstance;
		}
	}

	public int GetSelectLevelID()
	{
		return selectLevelID;
	}

	public EditorRoadMode Get_EditorRoadMode()
	{
		return SectionEditorRoadMode;
	}

	public void Init_0()
	{
		CfgCollectorManager instance = CfgCollectorManager.Instance;
		RoadIDScene = instance.pRoadIDEditor;
		RoadIDAssistScene = instance.pRoadIDAssistEditor;
		RoadChainScene = instance.pRoadChainEditor;
		RoadChainAssistScene = instance.pRoadChainAssistEditor;
		UnitInfoScene = instance.pUnitRoadEditor;
		UnitInfoAssistScene = instance.pUnitRoadAssistEditor;
		UnitPathScene = instance.pUnitPathEditor;
		MainUnitInfoScene = instance.pMainUnitRoadEditor;
	}

	public void Init(int level = 0)
	{
		CfgCollectorManager instance = CfgCollectorManager.Instance;
		LevelIDScene = instance.pLevelEditor;
		GetLevelID_EditorMode(level);
		if (LevelIDScene[level.ToString()].UseOrder.Equals("0"))
		{
			// Candidate ids for a randomly picked level: level 3 gives 10301 as the first id and
			// 10311 as the upper bound. Only ids that exist in the level table are used; otherwise
			// the first id is taken.
			int firstId = (100 + level) * 100 + 1;
			int endId = (100 + level) * 100 + 10 + 1;
			int randomId = RandomHelper.GetRandom(firstId, endId);
			if (LevelIDScene.ContainsKey(randomId.ToString()))
			{
				selectLevelID = randomId;
				OriginalLevelScene = GetLevelListScene(LevelIDScene[randomId.ToString()].Grammar);
			}
			else
			{
				selectLevelID = firstId;
				OriginalLevelScene = GetLevelListScene(LevelIDScene[firstId.ToString()].Grammar);
			}
		}
		else
		{
			Dictionary<int, int> levelCount = RCPlayerData.Instance.GetLevelCount();
			int orderIndex;
			if (levelCount.ContainsKey(level))
			{
				levelCount[level]++;
				orderIndex = levelCount[level];
			}
			else
			{
				// The first call for a level stores 0 without incrementing, so the first visit
				// uses offset 31 itself.
				levelCount.Add(level, 0);
				orderIndex = 0;
			}
			// Ordered levels use ids starting at offset 31. The saved counter moves one step per
			// call, so level 3 gives 10331, 10332 and so on.
			int levelId = (100 + level) * 100 + 30 + 1 + orderIndex;
			// Once the next ordered id is missing, the sequence wraps back to offset 31 and the
			// counter is reset to 0, so the order repeats.
			if (!LevelIDScene.ContainsKey(levelId.ToString()))
			{
				levelId = (100 + level) * 100 + 30 + 1;
				levelCount[level] = 0;
			}
			// If no ordered variant exists at all, the first random-range id is used. The saved
			// counter is not reset in this case.
			if (!LevelIDScene.ContainsKey(levelId.ToString()))
			{
				levelId = (100 + level) * 100 + 1;
			}
			selectLevelID = levelId;
			OriginalLevelScene = GetLevelListScene(LevelIDScene[levelId.ToString()].Grammar);
			// The counter is saved only on the ordered path. Randomly chosen levels do not touch
			// the saved player data.
			RCPlayerData.Instance.SaveLevelCount(levelCount);
		}
		UnityEngine.Debug.Log("selectLevelID=" + selectLevelID);
		// LevelScene is a copy, so the special sections and ChangeLevelScene can replace or alter
		// it while OriginalLevelScene keeps the chosen layout for RecoverLevelScene.
		LevelScene = new List<string>(OriginalLevelScene);
		// This must run after LevelScene is filled and after the editor mode is set, because
		// RoadIDSceneAllCount walks LevelScene using that mode.
		GetLevelScene_SectionEditorRoadMode(level);
	}

	public int GetLevelIDSceneLength()
	{
		return int.Parse(LevelIDScene[selectLevelID.ToString()].RoadLength);
	}

	public void ChangeLevelScene(List<string> _levelscene)
	{
		LevelScene = _levelscene;
	}

	public void ChangeToSkySection(int level = 91, int baseData = 0)
	{
		SetLevelScene_WithBaseData(level, baseData);
	}

	public void ChangeToSubwaySection(int level = 92, int baseData = 0)
	{
		SetLevelScene_WithBaseData(level, baseData);
	}

	public void ChangeToWaterSection(int level = 93, int baseData = 0)
	{
		SetLevelScene_WithBaseData(level, baseData);
	}

	/// <summary>
	/// Every lookup below reads from either the main or the assist tables depending on this mode,
	/// so it must be set before any of them is called.
	/// </summary>
	private void GetLevelID_EditorMode(int level)
	{
		if (LevelIDScene[level.ToString()].BelongEditor.Equals(0.ToString()))
		{
			SectionEditorMode = EditorMode.Main;
		}
		else
		{
			SectionEditorMode = EditorMode.Assist;
		}
	}

	private void GetLevelScene_SectionEditorRoadMode(int level)
	{
		if (LevelIDScene[level.ToString()].UseAll.Equals(0.ToString()))
		{
			SectionEditorRoadMode = EditorRoadMode.Normal;
		}
		else if (RoadIDSceneAllCount() >= 40)
		{
			SectionEditorRoadMode = EditorRoadMode.Normal;
		}
		else
		{
			SectionEditorRoadMode = EditorRoadMode.All;
		}
	}

	/// <summary>
	/// Special sections switch the editor mode to the table of the special level, but they do not
	/// update selectLevelID or OriginalLevelScene.
	/// </summary>
	private void SetLevelScene_WithBaseData(int level, int baseData)
	{
		GetLevelID_EditorMode(level);
		// A non-zero baseData names an exact level id whose grammar is used. Zero means a variant
		// is picked at random from the special level's range.
		if (baseData != 0)
		{
			LevelScene = GetLevelListScene(LevelIDScene[baseData.ToString()].Grammar);
		}
		else
		{
			SetLevelScene_Level(level);
		}
	}

	private void SetLevelScene_Level(int level)
	{
		int firstId = (100 + level) * 100 + 1;
		int endId = (100 + level) * 100 + 10 + 1;
		int randomId = RandomHelper.GetRandom(firstId, endId);
		if (LevelIDScene.ContainsKey(randomId.ToString()))
		{
			LevelScene = GetLevelListScene(LevelIDScene[randomId.ToString()].Grammar);
		}
		else
		{
			LevelScene = GetLevelListScene(LevelIDScene[firstId.ToString()].Grammar);
		}
	}

	/// <summary>
	/// This assigns the original list itself rather than a copy, so any later change made through
	/// LevelScene also changes OriginalLevelScene.
	/// </summary>
	public void RecoverLevelScene()
	{
		LevelScene = OriginalLevelScene;
	}

	public UnitInfoDetail GetUnitInfoDetail_Key(string key)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return UnitInfoScene[key];
		default:
			return UnitInfoAssistScene[key];
		}
	}

	public int RoadIDSceneAllCount()
	{
		int num = 0;
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			foreach (string item in LevelScene)
			{
				num += RoadIDScene[item].pDList().Count;
			}
			break;
		default:
			foreach (string item2 in LevelScene)
			{
				num += RoadIDAssistScene[item2].pDList().Count;
			}
			break;
		}
		return num;
	}

	public UnitInfoDetail GetUnitInfoDetail(int curLevelList, int curRoadIDList)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return UnitInfoScene[RoadIDScene[LevelScene[curLevelList]].pDList()[curRoadIDList]];
		default:
			return UnitInfoAssistScene[RoadIDAssistScene[LevelScene[curLevelList]].pDList()[curRoadIDList]];
		}
	}

	public UnitInfoDetail GetUnitInfoDetail_Split(string RoadIDSceneDList, int curRoadIDList)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return UnitInfoScene[RoadIDSceneDList.Split('|')[curRoadIDList]];
		default:
			return UnitInfoAssistScene[RoadIDSceneDList.Split('|')[curRoadIDList]];
		}
	}

	public int GetRoadMode(int curLevelList)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return int.Parse(RoadIDScene[LevelScene[curLevelList]].Mode);
		default:
			return int.Parse(RoadIDAssistScene[LevelScene[curLevelList]].Mode);
		}
	}

	public string GetRoadIDKey(int curLevelList)
	{
		return LevelScene[curLevelList];
	}

	public int GetTask(int curLevelList)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return int.Parse(RoadIDScene[LevelScene[curLevelList]].Task);
		default:
			return int.Parse(RoadIDAssistScene[LevelScene[curLevelList]].Task);
		}
	}

	public int GetTaskCount(int curLevelList)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return int.Parse(RoadIDScene[LevelScene[curLevelList]].TaskCount);
		default:
			return int.Parse(RoadIDAssistScene[LevelScene[curLevelList]].TaskCount);
		}
	}

	public string[] GetRoadIDSceneSplit(int curLevelList)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return RoadIDScene[LevelScene[curLevelList]].Group.Split('*');
		default:
			return RoadIDAssistScene[LevelScene[curLevelList]].Group.Split('*');
		}
	}

	public string GetUnitPathScene_Path(string CID)
	{
		return UnitPathScene[CID].Path;
	}

	public int GetRoadIDListCount(int curLevelList)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return RoadIDScene[LevelScene[curLevelList]].pDList().Count;
		default:
			return RoadIDAssistScene[LevelScene[curLevelList]].pDList().Count;
		}
	}

	/// <summary>
	/// Returns the last valid index rather than the count. For a count, use GetLevelSceneLength.
	/// </summary>
	public int GetLevelSceneCount()
	{
		return LevelScene.Count - 1;
	}

	public string GetLevelFilter_RoadIDScene(List<string> randroad)
	{
		string levelFilter = GetLevelFilter(randroad);
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return RoadIDScene[levelFilter].DList;
		default:
			return RoadIDAssistScene[levelFilter].DList;
		}
	}

	/// <summary>
	/// The chain value is used modulo the chain length and then incremented. Repeated calls
	/// therefore cycle through the chain, for example 0, 1, 2, 0 for a chain of three.
	/// </summary>
	public string GetLevelFilter_RoadIDScene_Chain(int curLevelList, ref int chain)
	{
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
		{
			List<string> list = RoadChainScene[LevelScene[curLevelList]];
			int index = chain % list.Count;
			chain++;
			return RoadIDScene[list[index]].DList;
		}
		default:
		{
			List<string> list2 = RoadChainAssistScene[LevelScene[curLevelList]];
			int index2 = chain % list2.Count;
			chain++;
			return RoadIDAssistScene[list2[index2]].DList;
		}
		}
	}

	/// <summary>
	/// exceptID is overwritten with the pick, so the next call avoids repeating the same entry
	/// twice in a row.
	/// </summary>
	public string GetLevelFilter_RoadIDScene_Except(List<string> randroad, ref string exceptID)
	{
		string levelFilter_Except = GetLevelFilter_Except(randroad, exceptID);
		exceptID = levelFilter_Except;
		switch (SectionEditorMode)
		{
		case EditorMode.Main:
			return RoadIDScene[levelFilter_Except].DList;
		default:
			return RoadIDAssistScene[levelFilter_Except].DList;
		}
	}

	public void SetSectionStyle(int sectionStyle)
	{
		curSectionStyle = sectionStyle;
	}

	public void UpSectionPlayerData()
	{
	}

	public int GetLevelSceneLength()
	{
		return LevelScene.Count;
	}

	public List<string> GetLevelListScene(string str)
	{
		List<string> result = new List<string>(GameEditorData.GetGrammar(str));
		return result;
	}

	/// <summary>
	/// The upper bound passed is list.Count, so the random helper must treat it as exclusive for
	/// the index to stay in range.
	/// </summary>
	public string GetLevelFilter(List<string> list)
	{
		return list[RandomHelper.GetRandom(0, list.Count)];
	}

	/// <summary>
	/// If every entry equals exceptID, the filtered list is empty and the random pick has nothing
	/// to index.
	/// </summary>
	public string GetLevelFilter_Except(List<string> list, string exceptID)
	{
		List<string> candidates = new List<string>();
		foreach (string item in list)
		{
			if (!item.Equals(exceptID))
			{
				candidates.Add(item);
			}
		}
		return candidates[RandomHelper.GetRandom(0, candidates.Count)];
	}
}
