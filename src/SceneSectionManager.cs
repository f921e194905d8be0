/*
 * MonoBehaviour that sets up the section for the ball player and ticks it every frame. Init
 * registers the singleton, runs CommonSectionLogic's setup steps in a fixed order with the skybox
 * set up between them, and then builds the sky shader script. The InitStep4 methods forward to the
 * road-preload steps. While ActionStart is true and a ball player exists, Update passes the
 * player's position and skill state to the section logic and the sky script.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneSectionManager : MonoBehaviour
{
    int RoleState;
    Vector3 RolePosition;
    [HideInInspector]
    bool ActionStart;
    /// <summary>
    /// Built by InitSkyShader. Update, the shader material methods and Release use it without a
    /// null check, so Init has to run first.
    /// </summary>
    SkyShaderScript sscript;

    static SceneSectionManager mInstance = null;
    public static SceneSectionManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// 设置开始end状态
    /// </summary>
    public void SetActionStart(bool flag)
    {
        ActionStart = flag;
    }


    public void Init(int _level = 1)
    {
        mInstance = this;
        // Update stays idle until SetActionStart(true) is called, even after Init.
        ActionStart = false;
        //初始化与场景相关资源内容
        CommonSectionLogic.Instance.InitStep0();
        // The level loaded here decides the selected level id that the skybox lookup below reads.
        CommonSectionLogic.Instance.InitStep1(_level);

        //预加载+初始化天空盒
        SkyBoxLogic.Instance.SkyPrepareInit();
        // The level config is keyed by the id as a string, so id 3 looks up "3". Its SkyID is
        // parsed with int.Parse, which throws on non-numeric text.
        SkyBoxLogic.Instance.SetSkyMap_Begin(int.Parse(CfgCollectorManager.Instance.pLevelEditor[GetSelectLevelID() + ""].SkyID));

        // This step calls into sLogic, which only InitStep4 creates, so InitStep4 must have run
        // before Init.
        CommonSectionLogic.Instance.InitStep2_0();
        CommonSectionLogic.Instance.InitStep3();
        // Sets SectionStateFlag after InitStep3 has supplied the data. CommonSectionLogic's
        // InitStep4 and InitStep5 are not called from here.
        CommonSectionLogic.Instance.InitStep6();

        CommonSectionLogic.Instance.Init_Map();


        // Uses the default selectID of 1, whatever level was loaded.
        InitSkyShader();
    }

    /// <summary>
    /// Creates a fresh SectionLogic on each call, replacing the previous one.
    /// </summary>
    public void InitStep4()
    {
        CommonSectionLogic.Instance.InitStep2();
    }
    /// <summary>
    /// InitStep4_1 to InitStep4_20 each run one preload step, so the caller chooses how many road
    /// loads happen per call.
    /// </summary>
    public void InitStep4_1()
    {
        CommonSectionLogic.Instance.InitStep2_1();
    }
    public void InitStep4_2()
    {
        CommonSectionLogic.Instance.InitStep2_2();
    }

    public void InitStep4_3()
    {
        CommonSectionLogic.Instance.InitStep2_3();
    }

    public void InitStep4_4()
    {
        CommonSectionLogic.Instance.InitStep2_4();
    }
    public void InitStep4_5()
    {
        CommonSectionLogic.Instance.InitStep2_5();
    }
    public void InitStep4_6()
    {
        CommonSectionLogic.Instance.InitStep2_6();
    }

    public void InitStep4_7()
    {
        CommonSectionLogic.Instance.InitStep2_7();
    }

    public void InitStep4_8()
    {
        CommonSectionLogic.Instance.InitStep2_8();
    }
    public void InitStep4_9()
    {
        CommonSectionLogic.Instance.InitStep2_9();
    }
    public void InitStep4_10()
    {
        CommonSectionLogic.Instance.InitStep2_10();
    }
    public void InitStep4_11()
    {
        CommonSectionLogic.Instance.InitStep2_11();
    }
    public void InitStep4_12()
    {
        CommonSectionLogic.Instance.InitStep2_12();
    }

    public void InitStep4_13()
    {
        CommonSectionLogic.Instance.InitStep2_13();
    }

    public void InitStep4_14()
    {
        CommonSectionLogic.Instance.InitStep2_14();
    }
    public void InitStep4_15()
    {
        CommonSectionLogic.Instance.InitStep2_15();
    }
    public void InitStep4_16()
    {
        CommonSectionLogic.Instance.InitStep2_16();
    }
    public void InitStep4_17()
    {
        CommonSectionLogic.Instance.InitStep2_17();
    }
    public void InitStep4_18()
    {
        CommonSectionLogic.Instance.InitStep2_18();
    }

    public void InitStep4_19()
    {
        CommonSectionLogic.Instance.InitStep2_19();
    }

    public void InitStep4_20()
    {
        CommonSectionLogic.Instance.InitStep2_20();
    }


    public void InitSkyShader(int selectID = 1)
    {
        sscript = new SkyShaderScript();

        sscript.Init(selectID);
        List<Material> matsList = new List<Material>();

        Dictionary<int, MaterialData> data = CfgCollectorManager.Instance.pMaterialDataEditor;
        // Entries whose ScriptData path doesn't load a Material are skipped, so the list can be
        // shorter than the config.
        foreach (KeyValuePair<int, MaterialData> kv in data)
        {
           Material temp =  Resources.Load<Material>(kv.Value.ScriptData);
           if(temp != null)
           {
               matsList.Add(temp);
           }
        }

        // Materials go in before the sky light, and ResetData runs last.
        sscript.InitMaterial(matsList);
        sscript.InitSkyLight(SkyBoxLogic.Instance.GetSkyLight());
        sscript.ResetData();
    }

    public void AddShaderMaterial(Material mat)
    {
        sscript.AddMaterial(mat);
    }

    public void RemoveShaderMaterial(Material mat)
    {
        sscript.RemoveMaterial(mat);
    }

    void Update()
    {
        if (!ActionStart)
        {
            return;
        }

        // There is no per-frame work until the ball player exists.
        if (MoveBallManage.Instance.pMoveBallPlayer == null)
        {
            return;
        }
        RolePosition = MoveBallManage.Instance.pMoveBallPlayer.transform.position;
        RoleState = MoveBallManage.Instance.pMoveBallPlayer.pCharacterSkill.GetSkill();

        CommonSectionLogic.Instance.SectionLogicUpdate(RolePosition, RoleState);
        sscript.ScritpLogic(RoleState);
    }

    public void MatrialInit()
    {
    }

    public void MaterialUpdate()
    {

    }

    /// <summary>
    /// Also clears SectionStateFlag through ClearSectionLogic. sscript.Release throws a
    /// NullReferenceException if InitSkyShader never ran.
    /// </summary>
    public void Release()
    {
        CommonSectionLogic.Instance.ClearSectionLogic();

        sscript.Release();
    }
    /// <summary>
    /// 更新当前的路面得分数据
    /// </summary>
    /// <param name="minusZ">MoveBallClient.pCacheZ 坐标；备份当前路面区块距离</param>
    public void ChangeRoadPropData(float minusZ)
    {
        CommonSectionLogic.Instance.ChangeRPDistance(minusZ);
    }

    /// <summary>
    /// 通知触碰相关清理和得分逻辑
    /// </summary>
    public void ClearAroundProps(Vector3 pos, float x)
    {
        CommonSectionLogic.Instance.ClearRoleRoundProps(pos, x);
    }
    /// <summary>
    /// RoadPoint calls this when a collider on layer 26 first enters a point named StartPoint,
    /// which moves the section on to the next road.
    /// </summary>
    public void CreateLogic_ScenePoint()
    {
        CommonSectionLogic.Instance.NextRoad();
    }

    #region GameStatue

    public void PropRecycle(GameObject go)
    {
        CommonSectionLogic.Instance.PropRecycle(go);
    }

    public Transform AddProp(string name, string path, Vector3 pos)
    {
        return CommonSectionLogic.Instance.AddProp(name, path, pos);
    }

    public int GetLevelLength()
    {
        return CommonSectionLogic.Instance.GetLength();
    }
    public int GetSelectLevelID()
    {
        return CommonSectionLogic.Instance.GetSelectLevelID();
    }
    #endregion

    /// <summary>
    /// Only tears down; the Init steps have to run again to rebuild.
    /// </summary>
    public void Reload()
    {
        Release();
    }
}
