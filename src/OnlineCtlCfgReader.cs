/*
 * Holds device and channel settings read from a JSON file into OnlineCtlCfg_List, with a lazily
 * created shared instance. Loading replaces mList on success and logs an error on failure.
 * Clearing leaves mList unchanged.
 */
using LitJson;

public class OnlineCtlCfg_List
{
    public string IMEI; //省IMEI号
    public string IMSI ;//省IMSI号
    public string MAC ;//省MAC地址
    public string versionCode ;//版本号
    public string channelid ;//省渠道号
    public string ActivityType ;//特殊呢类型
}

public class OnlineCtlCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/OnlineLogic/Ctl/OnlineCtl.json";

    /// <summary>
    /// Creates the instance with new on first access; later accesses return the same object.
    /// </summary>
    public static OnlineCtlCfgReader Instance 
	{
		get 
		{
			if(mInstance == null)
			{
				mInstance = new OnlineCtlCfgReader();
			}

			return mInstance;
		}
	}
	private static OnlineCtlCfgReader mInstance;

	public OnlineCtlCfg_List mList = new OnlineCtlCfg_List();

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset configFile = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (configFile != null)
        {
            // The parsed object replaces the field, so references taken earlier keep the old
            // values.
            mList = JsonMapper.ToObject<OnlineCtlCfg_List>(configFile.pText.text);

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
    }
}
