using UnityEngine;

/// <summary>
/// The ball run (scene "Crazy", reloaded through "Empty"): it enters GSCrazy, builds the track of
/// the saved level through the state's SceneSectionManager, and makes the ball and its camera;
/// StartRun sets the ball rolling.
/// </summary>
public class MoveBallManage
{
    private static MoveBallManage mInstance = null;
    public static MoveBallManage Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new MoveBallManage();
            }
            return mInstance;
        }
    }

    private MoveBallPlayer mPlayer;
    private MoveBallCamera mCamera;
    private bool mShowStart;

    public MoveBallPlayer pMoveBallPlayer { get { return mPlayer; } }

    /// <summary>
    /// The start of the mode: a fresh start tears down earlier systems, loads the save and shows
    /// the start screen once the track is built; a reload enters the run again.
    /// </summary>
    public static void EnterScene(bool fresh)
    {
        if (fresh)
        {
            SingletonNoMono<SystemManager>.Instance.RemoveSystem();
            MBPlayerData.Instance.Load();
            Instance.mShowStart = true;
        }
        if (GameInterface.Instance == null)
        {
            new GameObject("GameInterface").AddComponent<GameInterface>();
        }
        CfgCollectorManager.Instance.Init();
        GameSpawnManager.Instance.Init();
        GameStateManager.Instance.Init();
        GameStateManager.Instance.ChangeGS<GSCrazy>();
    }

    /// <summary>
    /// Builds the track of level pLevelID + 1, with its (pLevelID + 1) * 20 balls, and hides the
    /// panels left from the last run.
    /// </summary>
    public void Init()
    {
        int level = MBPlayerData.Instance.pLevelID + 1;
        Object.FindObjectOfType<SceneSectionManager>().Init(level);

        mPlayer = new GameObject("MoveBallPlayer").AddComponent<MoveBallPlayer>();
        mPlayer.Init(SceneSectionManager.Instance.GetLevelLength(), level * 20);
        mCamera = new GameObject("MoveBallCamera").AddComponent<MoveBallCamera>();
        mCamera.Init(mPlayer.transform);

        HidePage(QQKPUIManager.Instance.GetUIPage<MBEndPanel>());
        HidePage(QQKPUIManager.Instance.GetUIPage<MBRevivePanel2>());
        HidePage(QQKPUIManager.Instance.GetUIPage<MBBlackPanel>());
        if (mShowStart)
        {
            mShowStart = false;
            QQKPUIManager.Instance.CreateAndGetUIPage<MBStartPanel>().Show();
        }
    }

    private static void HidePage(UIBoxBase page)
    {
        if (page != null)
        {
            page.Hide();
        }
    }

    /// <summary>
    /// In a race the player's car stands for the ball: the track's update reads its position and
    /// its skills.
    /// </summary>
    public void SetRacePlayer(SEHCharacter car)
    {
        mPlayer = car.gameObject.AddComponent<MoveBallPlayer>();
    }

    public void StartRun()
    {
        mPlayer.StartRun();
    }

    /// <summary>
    /// Lets go of the ball and camera of the last run.
    /// </summary>
    public void Recycle()
    {
        if (mPlayer != null)
        {
            Object.Destroy(mPlayer.gameObject);
        }
        if (mCamera != null)
        {
            Object.Destroy(mCamera.gameObject);
        }
        mPlayer = null;
        mCamera = null;
    }
}
