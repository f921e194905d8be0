using UnityEngine;

/// <summary>
/// The game's root, kept across scene loads: it starts the systems (config tables, pools, game
/// states), drives the systems and the game states each frame, and runs coroutines for the plain
/// classes.
/// </summary>
public class GameInterface : MonoBehaviour
{
    private static GameInterface mInstance = null;

    public static GameInterface Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
        // The config tables first: the others read them.
        CfgCollectorManager.Instance.Init();
        GameSpawnManager.Instance.Init();
        GameStateManager.Instance.Init();
    }

    void Start()
    {
        // The racing game's first state, unless the start entered a state of its own (Crazy, DL).
        if (GameStateManager.Instance.pCurrentGS == null)
            GameStateManager.Instance.ChangeGS<GSMain>();
    }

    void Update()
    {
        GameStateManager.Instance.Update(TimeManager.deltaTime);
    }

    void LateUpdate()
    {
        GameStateManager.Instance.LateUpdate(TimeManager.deltaTime);
    }

    void OnLevelWasLoaded(int levelId)
    {
        SingletonNoMono<SystemManager>.Instance.OnLevelWasLoaded(levelId);
    }

    /// <summary>
    /// A level is about to go: the systems let go of what they hold for it.
    /// </summary>
    public void OnLevelGoingUnload()
    {
        SingletonNoMono<SystemManager>.Instance.OnLevelGoingUnload();
    }

    public Coroutine DoCoroutine(MonoCoroutine fn, ParamTable pt)
    {
        return StartCoroutine(fn(pt));
    }
}
