using System.Collections.Generic;
using UnityEngine;

public class EnvironmentBackgroundCfgReader : CfgCollector
{
    private EnvCfg cfg;
    private Dictionary<int, EnvironmentBackgroundCfgUnit> mCfgDic;

    protected override void InternalLoadCfg()
    {
        base.InternalLoadCfg();
        cfg = new EnvCfg();
        mCfgDic = new Dictionary<int, EnvironmentBackgroundCfgUnit>();
        for (int i = 0; i < cfg.GetDataRow(); i++)
        {
            EnvironmentBackgroundCfgUnit cfgUnit = new EnvironmentBackgroundCfgUnit();
            int nida = i + 1;
            cfgUnit.pName = cfg.GetName(nida);
            cfgUnit.pResPath = cfg.GetPath(nida);
            cfgUnit.pUseFog = cfg.GetUseFog(nida);
            cfgUnit.pfogColor = cfg.GetFogColor(nida);

            mCfgDic[nida] = cfgUnit;
        }
    }

    protected override void InternalClearCfg()
    {
        base.InternalClearCfg();
        cfg = null;
        mCfgDic.Clear();
    }

    /// <summary>
    /// Reads EnvironmentBackgroundConfig.csv; useFog is 0/1, fogColor "r*g*b*a".
    /// </summary>
    protected class EnvCfg : IData
    {
        private const string PATH = "Data/Config/Level/ObjectConfig/EnvironmentBackgroundConfig.csv";

        private class Cfg
        {
            public const string NAME = "name";
            public const string PATH = "path";
            public const string USEFOG = "useFog";
            public const string FOGCOLOR = "fogColor";
        }

        public EnvCfg()
        {
            InitData(PATH);
        }

        public string GetName(int id)
        {
            return GetProperty(Cfg.NAME, id);
        }

        public string GetPath(int id)
        {
            return GetProperty(Cfg.PATH, id);
        }

        public bool GetUseFog(int id)
        {
            return GetProperty(Cfg.USEFOG, id) == "1";
        }

        public Color GetFogColor(int id)
        {
            string[] c = GetProperty(Cfg.FOGCOLOR, id).Split('*');
            return new Color(float.Parse(c[0]), float.Parse(c[1]), float.Parse(c[2]), float.Parse(c[3]));
        }
    }
}
