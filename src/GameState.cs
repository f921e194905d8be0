using System.Collections;
using UnityEngine;

/// <summary>
/// One state of the game (menu, race, transitions), run by the GameStateManager. Entered by a change
/// (JumpGS) or switched over the current state (SwitchGS); once its scene and resources are loaded it
/// is active until it is left. The hooks are for the states to fill in.
/// </summary>
public class GameState
{
    /// <summary>Key of the scene name in the ParamTable handed to GameSceneManager.LoadAsyncScene.</summary>
    public const string SCENE_TAG = "SceneName";

    protected EGameMode mGameMode = EGameMode.UI;
    protected EGameState mGameState = EGameState.None;
    /// <summary>The track manager of the state's race scene, made by SectionInit.</summary>
    protected SceneSectionManager sceneManager;
    private bool mIsActive = false;

    /// <summary>Entered by a change of state: a state that loads a scene asks for it here.</summary>
    public virtual void JumpGS()
    {
    }

    /// <summary>Switched over the current state: active at once.</summary>
    public virtual void SwitchGS()
    {
        Activity();
    }

    /// <summary>
    /// The state's scene is there: the load hook, the resources, then active.
    /// </summary>
    public IEnumerator LoadState(int levelId, bool again)
    {
        OnGameStateWasLoaded(levelId);
        yield return GameInterface.Instance.StartCoroutine(again ? OnPreloadingResAgain() : OnPreloadingRes());
        GameSceneManager.Instance.SetTargetProcess(100);
        OnFinishLoadingScene();
        Activity();
    }

    public void Init() { OnGameStateInit(); }
    public void Activity() { mIsActive = true; OnActivity(); }

    /// <summary>An active state rests (a state switched over it, or it is left); a resting one stays so.</summary>
    public void Deactivity()
    {
        if (!mIsActive)
            return;
        mIsActive = false;
        OnDeactivity();
    }
    public void SystemUpdate(float deltaTime) { OnSystemUpdate(deltaTime); }
    public void SystemLateUpdate(float deltaTime) { OnSystemLateUpdate(deltaTime); }
    public void GameStateGoingUnload() { OnGameStateGoingUnload(); }

    /// <summary>The state is left for good.</summary>
    public void Destroy()
    {
        OnGameStateDestroy();
        if (sceneManager != null)
            Object.Destroy(sceneManager.gameObject);
        sceneManager = null;
    }

    /// <summary>Makes the track manager the state's race scene needs.</summary>
    protected void SectionInit()
    {
        if (sceneManager == null)
            sceneManager = new GameObject("SceneSectionManager").AddComponent<SceneSectionManager>();
    }

    public T CreateAndGetUIPage<T>(object param1 = null, object param2 = null) where T : UIBoxBase
    {
        return QQKPUIManager.Instance.CreateAndGetUIPage<T>(param1, param2);
    }

    public T GetUIPage<T>() where T : UIBoxBase
    {
        return QQKPUIManager.Instance.GetUIPage<T>();
    }

    protected virtual void OnGameStateInit() { }
    protected virtual void OnGameStateWasLoaded(int levelId) { }
    protected virtual IEnumerator OnPreloadingRes() { yield break; }
    protected virtual IEnumerator OnPreloadingResAgain() { yield break; }
    protected virtual void OnFinishLoadingScene() { }
    protected virtual void OnActivity() { }
    protected virtual void OnDeactivity() { }
    protected virtual void OnSystemUpdate(float deltaTime) { }
    protected virtual void OnSystemLateUpdate(float deltaTime) { }
    protected virtual void OnGameStateGoingUnload() { }
    protected virtual void OnGameStateDestroy() { }
}
