using System.Collections.Generic;
using LitJson;


public class BL_Enter_List 
{
	public List<BL_EnterData> enterDataList ;
	

	public void Clear()
    {
        if(enterDataList != null)
        {
            enterDataList.Clear();
        }
    }
}

public class BossLogicEnterCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Enter/Enter.json";

    private BL_Enter_List mList = new BL_Enter_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset configFile = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (configFile != null)
        {
            mList = JsonMapper.ToObject<BL_Enter_List>(configFile.pText.text);

            configFile.Destroy();
        }
        else
        {
            Logger.Error("BL_Enter Load Failed!!!! path=" + CONFIG_PATH);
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
