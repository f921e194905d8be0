using System.Collections.Generic;
using LitJson;


public class BL_Dead_List 
{
	public List<BL_DeadData> deadDataList ;
	

	public void Clear()
    {
        if(deadDataList != null)
        {
            deadDataList.Clear();
        }
    }
}

public class BossLogicDeadCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Dead/Dead.json";

    private BL_Dead_List mList = new BL_Dead_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset configFile = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (configFile != null)
        {
            mList = JsonMapper.ToObject<BL_Dead_List>(configFile.pText.text);

            configFile.Destroy();
        }
        else
        {
            Logger.Error("BL_Dead Load Failed!!!! path=" + CONFIG_PATH);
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
}
