using System.Collections.Generic;
using LitJson;


public class BL_Attack_List 
{
	public List<BL_AttackData> attackDataList ;
	

	public void Clear()
    {
        if(attackDataList != null)
        {
            attackDataList.Clear();
        }
    }
}

public class BossLogicAttackCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/BossLogic/Attack/Attack.json";

    private BL_Attack_List mList = new BL_Attack_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset configFile = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (configFile != null)
        {
            mList = JsonMapper.ToObject<BL_Attack_List>(configFile.pText.text);

            configFile.Destroy();
        }
        else
        {
            Logger.Error("BL_Attack Load Failed!!!! path=" + CONFIG_PATH);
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
