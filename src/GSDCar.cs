using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race (CMMainPanel.SimpleStart): loads the race scene, builds the chosen level's track, the
/// cars and the HUD for the level's mode, opens the pre-race shop whose start begins the countdown,
/// and releases all of it when the state is left (CMVictoryPanel's close goes back to GSMain).
/// </summary>
public class GSDCar : GameState
{
    private const string SCENE_NAME = "GameScreen";
    private GameObject mSwipeObj;

    public GSDCar()
    {
        mGameMode = EGameMode.NormalGame;
    }

    public override void JumpGS()
    {
        base.JumpGS();
        ParamTable pt = new ParamTable();
        pt.SetString(SCENE_TAG, SCENE_NAME);
        GameSceneManager.Instance.LoadAsyncScene(pt);
    }

    protected override IEnumerator OnPreloadingRes()
    {
        yield return 0;
        // The sky comes first: the level sets its sky in SceneSectionManager.Init.
        if (SkyBoxLogic.Instance == null)
        {
            GameObject skyObj = Object.Instantiate(Resources.Load("Prefabs/Camera/Main Camera/SkyBoxPlane")) as GameObject;
            Object.DontDestroyOnLoad(skyObj);
            SkyBoxLogic.Instance = skyObj.GetComponent<SkyBoxLogic>();
        }
        SkyBoxLogic.Instance.InitSkyBox();

        // A run's tasks start at its own task points, not at those of a run before.
        TaskCalManager.Instance.CleanTaskInfo();
        // The section logic is made by InitStep4 before Init builds the level's first roads.
        SectionInit();
        sceneManager.InitStep4();
        sceneManager.Init(RCPlayerData.Instance.pCurUniqueLevelID);

        // Prefabs are cached before the cars are made from them.
        SEHEffectManage.Instance.AdvanceResLoad();
        SEHCharacterManager.Instance.AdvanceResLoad();

        CMGamePanel gamePanel = CreateAndGetUIPage<CMGamePanel>();
        gamePanel.pEGameType = GetGameType();
        gamePanel.Hide();

        // Player, camera, rivals, ranking and the countdown manager.
        SEHCharacterManager.Instance.Start();
        MoveBallManage.Instance.SetRacePlayer(SEHCharacterManager.Instance.pPlayer);
        // The camera rig carries SEHCameraManage beside SmoothFollow; looking it up here has a
        // blank stand-in rig (no art shipped) hold it as the prefab does.
        Object.FindObjectOfType<SmoothFollow>().GetComponent<SEHCameraManage>();

        GameSceneManager.Instance.SetTargetProcess(100);
    }

    /// <summary>A race after another in one run: the race scene is still there, the race is built anew.</summary>
    protected override IEnumerator OnPreloadingResAgain()
    {
        return OnPreloadingRes();
    }

    protected override void OnFinishLoadingScene()
    {
        base.OnFinishLoadingScene();

        // Shown after the cars exist: the HUD reads the player on show.
        CreateAndGetUIPage<CMGamePanel>().Show();
        mSwipeObj = CreateSwipeArea();
        // The one-run boost shop comes first; its start button closes it and the countdown begins.
        CMGameBuyPanel buyPanel = CreateAndGetUIPage<CMGameBuyPanel>();
        buyPanel.pHideAction = flag => GameInterface.Instance.StartCoroutine(BeginCount());
        buyPanel.Show();
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload();

        GetUIPage<CMGamePanel>().Hide();
        // Left from the pause panel, the results were never made.
        CMVictoryPanel victoryPanel = GetUIPage<CMVictoryPanel>();
        if (victoryPanel != null)
            victoryPanel.Hide();
        Object.Destroy(mSwipeObj);

        SEHCharacterManager.Instance.Release();
        SEHEffectManage.Instance.Release();
        sceneManager.Release();
        // The boosts bought in the pre-race shop last one run.
        MonoSingleton<ActivityOnlineCtl>.Instance.ResetTempData();
    }

    /// <summary>
    /// One frame after the race is made, when SEHGameBeginManage.Start has built the camera rigs.
    /// The endless level (type 3) has no intro camera and counts down at once.
    /// </summary>
    private IEnumerator BeginCount()
    {
        yield return 0;
        if (ConfigDataT<CMLevelData>.dataMap[RCPlayerData.Instance.pCurUniqueLevelID].pLevelType == 3)
        {
            SEHGameBeginManage.Instance.EndlessCount();
        }
        else
        {
            SEHGameBeginManage.Instance.SetStatus(EGameBeginStatus.Show);
        }
    }

    /// <summary>
    /// The HUD mode of the level type, as SEHAiManage reads it: type 1 fruit (one rival), type 3
    /// endless (random rivals), any other a race of four rivals.
    /// </summary>
    private EGameType GetGameType()
    {
        switch (ConfigDataT<CMLevelData>.dataMap[RCPlayerData.Instance.pCurUniqueLevelID].pLevelType)
        {
            case 1:
                return EGameType.Fruit;
            case 3:
                return EGameType.Endless;
            default:
                return EGameType.Race;
        }
    }

    /// <summary>
    /// A full-screen, see-through touch area under the HUD (its own canvas, sorted below) that hands
    /// the pointer down / drag / up of a swipe to InputGesture, which steers the player car.
    /// </summary>
    private GameObject CreateSwipeArea()
    {
        GameObject obj = new GameObject("InputGesture");
        Canvas canvas = obj.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.sortingOrder = -100;
        obj.AddComponent<GraphicRaycaster>();
        obj.AddComponent<Image>().color = Color.clear;
        obj.AddComponent<InputGesture>();
        return obj;
    }
}
