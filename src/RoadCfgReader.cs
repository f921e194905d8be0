using System.Collections.Generic;

public class RoadCfgReader : CfgCollector
{
    private RoadCfg cfg;
    private List<RoadCfgUnit> mCfgList;

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new RoadCfg();
        mCfgList = new List<RoadCfgUnit>();
        for (int i = 0; i < cfg.GetDataRow(); i++)
        {
            RoadCfgUnit cfgUnit = new RoadCfgUnit();
            int nida = i + 1;
            cfgUnit.pId = cfg.GetId(nida);
            cfgUnit.pChangeSkin = cfg.GetChangeSkin(nida);
            cfgUnit.pName = cfg.GetName(nida);
            cfgUnit.pResPath = cfg.GetPath(nida);

            mCfgList.Add(cfgUnit);
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        cfg = null;
        mCfgList.Clear();
    }

    protected class RoadCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/RoadConfig.csv";

        private class Cfg
        {
            public const string CHANGESKIN = "changeSkin";
            public const string NAME = "name";
            public const string PATH = "path";
        }

        public RoadCfg()
        {
            InitData(PATH);
        }

        public int GetId(int id)
        {
            return id;
        }

        public string GetChangeSkin(int id)
        {
            return GetProperty(Cfg.CHANGESKIN, id);
        }

        public string GetName(int id)
        {
            return GetProperty(Cfg.NAME, id);
        }

        public string GetPath(int id)
        {
            return GetProperty(Cfg.PATH, id);
        }
    }
}
