/*
 * Loads loading-screen tips from JSON and hands them out. The first request on a LoadTipsList
 * returns the first tip; later requests return a random tip, with the random range starting at
 * index 1. The reader replaces the list on a successful load and exposes it through pList, and
 * clearing empties the tips.
 */
using System.Collections.Generic;
using LitJson;

public class LoadTipsList
{
	public List<string> tipsList;

    /// <summary>
    /// Per-instance flag, so a freshly loaded list returns its first tip again.
    /// </summary>
    bool mFristGetTips = false;

	public void Clear()
	{
        if(tipsList != null)
        {
            tipsList.Clear();
        }
	}

    public string GetTip(out bool isFristGame)
    {
        int randomIndex = 0; 
        if (!mFristGetTips)
        {
            mFristGetTips = true;
            isFristGame = true;
            randomIndex = 0; 
        }
        else
        {
            // The lower bound of 1 keeps index 0 for the first call only.
            randomIndex = RandomHelper.GetRandom(1, tipsList.Count);
            isFristGame = false;
        }
        // Needs at least one tip in tipsList to index into.
        return tipsList[randomIndex];
    }
}

public class LoadingTipsCfgReader : CfgCollector
{
    private const string CONFIG_PATH = "Data/Json/LoadingTips/LoadingTips.json";

    private LoadTipsList mList = new LoadTipsList();

    public LoadTipsList pList
    {
        get
        {
            return mList;
        }
    }

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        ResTextAsset configFile = ObjectLoader.LoadTextAsset(CONFIG_PATH);
        if (configFile != null)
        {
            mList = JsonMapper.ToObject<LoadTipsList>(configFile.pText.text);

            configFile.Destroy();
        }
        else
        {
            Logger.Error("Loading Tips Load Failed!!!! path=" + CONFIG_PATH);
            return;
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        if (mList != null)
        {
            mList.Clear();
        }
    }
}
