/*
 * Lazily created singleton that builds and drives one SectionLogic through numbered setup steps.
 * InitStep0 clears SectionStateFlag and resets section data, InitStep1 loads the level, and
 * InitStep2 creates sLogic. The InitStep2_x steps preload road paths named in RoadIDName,
 * InitStep3 hands over the start offset and initial data, and InitStep6 sets the flag so
 * SectionLogicUpdate stops returning early. Every step after InitStep2 calls through sLogic, so
 * InitStep2 has to run before them.
 */
using UnityEngine;

public class CommonSectionLogic : SceneSectionLogic
{
    /// <summary>
    /// Created on the first read of Instance and then kept, since nothing here sets it back to
    /// null.
    /// </summary>
    static CommonSectionLogic mInstance = null;
    /// <summary>
    /// Handed to sLogic in InitStep3 as the start offset, ten units back along z.
    /// </summary>
    static Vector3 StartOffsetPositon = new Vector3(0, 0, -10.0f);
    public static CommonSectionLogic Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new CommonSectionLogic();
            }
            return mInstance;
        }
    }

    public override void Init(int level = 0, int baseData = 0)
    {
        base.Init(level, baseData);

        SectionData.Instance.RecoverLevelScene();
    }

    /// <summary>
    /// 初始化初始资源
    /// </summary>
    public void InitStep0()
    {
        //初始化默认偏移量
        SectionStateFlag = false;
        SectionData.Instance.Init_0();
    }

    /// <summary>
    /// 初始化场景相关信息
    /// </summary>
    public void InitStep1(int level = 0)
    {
        SectionData.Instance.Init(level);
    }

    /// <summary>
    /// Forty road ids read by PreLoadRoad. Indices 0 to 19 hold 30000 to 30019, and then the list
    /// jumps, so index 20 is "30030" and index 39 is "30049".
    /// </summary>
    string[] RoadIDName = new string[] { "30000","30001","30002","30003","30004","30005","30006","30007","30008","30009","30010","30011","30012","30013","30014","30015","30016","30017","30018","30019",
        "30030","30031","30032","30033","30034","30035","30036","30037","30038","30039","30040","30041","30042","30043","30044","30045","30046","30047","30048","30049"};

    /// <summary>
    /// 初始化logic
    /// </summary>
    public void InitStep2()
    {
        // Replaces any earlier SectionLogic. Run it before InitStep2_0 and the preload steps,
        // which call through sLogic.
        sLogic = new SectionLogic();
    }

    public void InitStep2_0(SectionLogicMode mode = SectionLogicMode.Normal)
    {
        sLogic.SetMode(mode);
    }

    public void PreLoadRoad(int id)
    {
        // Ids of 40 or more are ignored silently, but a negative id still reaches the array and
        // throws.
        if (id < RoadIDName.Length)
        {
            // The same id string is both the road name and the key of its path config entry.
            sLogic.PreloadRoad(RoadIDName[id], CfgCollectorManager.Instance.pUnitPathEditor[RoadIDName[id]].Path, 2);
        }
    }
    
    public void InitStep2_1()
    {
        // Steps 2_1 to 2_19 each preload two consecutive indices and 2_20 the last one, covering
        // indices 1 to 39. Index 0 is not preloaded by any of them.
        PreLoadRoad(1);
        PreLoadRoad(2);
    }

    public void InitStep2_2()
    {
        PreLoadRoad(3);
        PreLoadRoad(4);
    }

    public void InitStep2_3()
    {
        PreLoadRoad(5);
        PreLoadRoad(6);
    }

    public void InitStep2_4()
    {
        PreLoadRoad(7);
        PreLoadRoad(8);
    }


    public void InitStep2_5()
    {
        PreLoadRoad(9);
        PreLoadRoad(10);
    }

    public void InitStep2_6()
    {
        PreLoadRoad(11);
        PreLoadRoad(12);
    }

    public void InitStep2_7()
    {
        PreLoadRoad(13);
        PreLoadRoad(14);
    }

    public void InitStep2_8()
    {
        PreLoadRoad(15);
        PreLoadRoad(16);
    }

    public void InitStep2_9()
    {
        PreLoadRoad(17);
        PreLoadRoad(18);
    }

    public void InitStep2_10()
    {
        PreLoadRoad(19);
        PreLoadRoad(20);
    }

    public void InitStep2_11()
    {
        PreLoadRoad(21);
        PreLoadRoad(22);
    }

    public void InitStep2_12()
    {
        PreLoadRoad(23);
        PreLoadRoad(24);
    }

    public void InitStep2_13()
    {
        PreLoadRoad(25);
        PreLoadRoad(26);
    }

    public void InitStep2_14()
    {
        PreLoadRoad(27);
        PreLoadRoad(28);
    }

    public void InitStep2_15()
    {
        PreLoadRoad(29);
        PreLoadRoad(30);
    }

    public void InitStep2_16()
    {
        PreLoadRoad(31);
        PreLoadRoad(32);
    }

    public void InitStep2_17()
    {
        PreLoadRoad(33);
        PreLoadRoad(34);
    }

    public void InitStep2_18()
    {
        PreLoadRoad(35);
        PreLoadRoad(36);
    }

    public void InitStep2_19()
    {
        PreLoadRoad(37);
        PreLoadRoad(38);
    }

    public void InitStep2_20()
    {
        PreLoadRoad(39);
    }

    /// <summary>
    /// 赋值场景属性，包括道路场景属性，道具场景属性
    /// </summary>
    public void InitStep3()
    {
        // The start offset is handed to sLogic before InitData runs.
        sLogic.InitExternalData(StartOffsetPositon);

        sLogic.InitData();
    }

    public void InitStep4()
    {

    }

    public void InitStep5()
    {
        sLogic.InitThirdRoadStep();
    }

    public void InitStep6()
    {
        // From here SectionLogicUpdate forwards each frame's position and state to sLogic.
        SectionStateFlag = true;
    }

    public void Init_Map()
    {
        sLogic.InitRoadProp_Point();
    }

    /// <summary>
    /// 获取关卡节点数量
    /// </summary>
    /// <returns>The length.</returns>
    public int GetLength()
    {
        return SectionData.Instance.GetLevelIDSceneLength();
    }

    public int GetSelectLevelID()
    {
        return SectionData.Instance.GetSelectLevelID();
    }
}
