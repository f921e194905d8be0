/*
 * Loads the "CrazyScreen" scene asynchronously, and on the first preload pass prepares everything
 * the mode needs before the scene appears. The preload coroutine initialises the scene sections
 * and the skybox. It creates the game, revive and pause panels hidden, resets the ball manager and
 * reports progress 100. When loading finishes, only the game panel is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GSCrazy : GameState
{
    private const string SCENE_NAME = "CrazyScreen";
    public GSCrazy()
    {
    }

    private static List<Type> typeList = new List<Type>();
    public override void JumpGS()
    {
        base.JumpGS();
        ParamTable pt = new ParamTable();
        // The scene to load is passed by name under the base class's SCENE_TAG key of the
        // parameter table.
        pt.SetString(SCENE_TAG, SCENE_NAME);
        GameSceneManager.Instance.LoadAsyncScene(pt);
    }
    protected override void OnGameStateWasLoaded(int levelId)
    {
        base.OnGameStateWasLoaded(levelId);
    }

    protected override IEnumerator OnPreloadingRes()
    {
        // Yielding first gives up one frame before the setup work starts.
        yield return 0;
        SectionInit();
        sceneManager.InitStep4();
        // The skybox object is created only once and kept across scene loads, so later entries
        // only call InitSkyBox again.
        if (SkyBoxLogic.Instance == null)
        {
            GameObject skyObj = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Camera/Main Camera/SkyBoxPlane")) as GameObject;
            UnityEngine.Object.DontDestroyOnLoad(skyObj);
            SkyBoxLogic.Instance = skyObj.GetComponent<SkyBoxLogic>();
        }
        SkyBoxLogic.Instance.InitSkyBox();
        // The panels are created hidden here, and the game panel is made visible in
        // OnFinishLoadingScene.
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<MBGamePanel>().Hide();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<MBRevivePanel>().Hide();
        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<MBPausePanel>().Hide();

        // Recycle runs before Init so that a repeated entry starts from a reset ball manager.
        MoveBallManage.Instance.Recycle();
        MoveBallManage.Instance.Init();

        sceneManager.SetActionStart(true);
        GameSceneManager.Instance.SetTargetProcess(100);

    }
    protected override IEnumerator OnPreloadingResAgain()
    {
        yield return 0;

    }

    protected override void OnFinishLoadingScene()
    {
        base.OnFinishLoadingScene();

        GameStateManager.Instance.pCurrentGS.CreateAndGetUIPage<MBGamePanel>().Show();
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();
    }

    protected override void OnGameStateInit()
    {
        base.OnGameStateInit();
    }
}
