/*
 * Loads a JSON list of taunt entries from a fixed path through LitJson and looks them up by id. A
 * failed load logs an error and keeps the current list. Clearing empties the entries but keeps the
 * holder object.
 */
using System.Collections.Generic;
using LitJson;


public class BL_Taunt_List 
{
	public List<BL_TauntData> tauntDataList ;
	

	public void Clear()
    {
        if(tauntDataList != null)
        {
            tauntDataList.Clear();
        }
    }
}

public class BossLogicTauntCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Taunt/Taunt.json";

    private BL_Taunt_List mList = new BL_Taunt_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset configFile = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (configFile != null)
        {
            // The parsed object replaces the previous list entirely rather than merging into it.
            mList = JsonMapper.ToObject<BL_Taunt_List>(configFile.pText.text);

            configFile.Destroy();
        }
        else
        {
            Logger.Error("BL_Taunt Load Failed!!!! path=" + CONFIG_PATH);
            return;
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        if(mList != null)
        {
            mList.Clear();
        }
    }

    /// <summary>
    /// Returns the first entry whose id matches, or null if mList is null or no entry matches. This
    /// scan expects tauntDataList to be filled.
    /// </summary>
    public BL_TauntData GetData(int id)
	{
		if(mList == null)
		{
			return null;
		}

		for(int i = 0; i < mList.tauntDataList.Count; ++i)
		{
			if(mList.tauntDataList[i].id == id)
			{
				return mList.tauntDataList[i];
			}
		}

		return null;
	}
}
