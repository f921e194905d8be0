/*
 * Loads a JSON list of stand entries from a fixed path through LitJson and serves them by id. On
 * success InternalLoadCfg replaces the held list; on failure it logs an error and leaves the list
 * as it was. InternalClearCfg empties the list but keeps the object.
 */
using System.Collections.Generic;
using LitJson;


public class BL_Stand_List 
{
	public List<BL_StandData> standDataList ;
	

	public void Clear()
    {
        if(standDataList != null)
        {
            standDataList.Clear();
        }
    }
}

public class BossLogicStandCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Stand/Stand.json";

    private BL_Stand_List mList = new BL_Stand_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset configFile = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (configFile != null)
        {
            // The text asset is destroyed only after its text has been parsed.
            mList = JsonMapper.ToObject<BL_Stand_List>(configFile.pText.text);

            configFile.Destroy();
        }
        else
        {
            Logger.Error("BL_Stand Load Failed!!!! path=" + CONFIG_PATH);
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
    /// Linear search that returns the first entry with a matching id. It returns null when nothing
    /// matches or when mList is null, and expects standDataList to be filled.
    /// </summary>
    public BL_StandData GetData(int id)
	{
		if(mList == null)
		{
			return null;
		}

		for(int i = 0; i < mList.standDataList.Count; ++i)
		{
			if(mList.standDataList[i].id == id)
			{
				return mList.standDataList[i];
			}
		}

		return null;
	}
}
