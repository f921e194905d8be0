using System.Collections.Generic;

/// <summary>
/// Runs the game states: one state entered by a change (ChangeGS / JmpToGS), and states switched over
/// it for a while (SwitchGS, PopSwitchGS). The top one is the current state; it gets the updates.
/// </summary>
public class GameStateManager : SystemBase
{
    private static GameStateManager mInstance = null;

    public static GameStateManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new GameStateManager();
            return mInstance;
        }
    }

    private GameState mMainGS = null;
    private GameState mNextGS = null;
    private List<GameState> mSwitchGS = new List<GameState>();

    public GameState pCurrentGS
    {
        get { return mSwitchGS.Count > 0 ? mSwitchGS[mSwitchGS.Count - 1] : mMainGS; }
    }

    /// <summary>
    /// Leaves the current state for a new T.
    /// </summary>
    public void ChangeGS<T>() where T : GameState, new()
    {
        mNextGS = new T();
        JmpToGS();
    }

    /// <summary>
    /// Leaves the current state for a new T through the loading state (GSLoading), which clears the
    /// switched states and unloads the level before it goes on to T.
    /// </summary>
    public void LoadGS<T>() where T : GameState, new()
    {
        mNextGS = new GSLoading();
        JmpToGS();
        mNextGS = new T();
    }

    /// <summary>
    /// Goes to the state waiting to be entered: the switched states and the old state are left, the
    /// new one starts; unless it asks for a scene, it loads at once.
    /// </summary>
    public void JmpToGS()
    {
        if (mNextGS == null)
            return;
        ClearSwitchGS();
        if (mMainGS != null)
            Leave(mMainGS);
        mMainGS = mNextGS;
        mNextGS = null;
        mMainGS.Init();
        int loadCount = GameSceneManager.Instance.pLoadCount;
        mMainGS.JumpGS();
        if (GameSceneManager.Instance.pLoadCount == loadCount)
            GameInterface.Instance.StartCoroutine(mMainGS.LoadState(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex, false));
    }

    /// <summary>
    /// Puts a state over the current one, which rests meanwhile. A state switched by a switched state
    /// takes its place: popping it goes back to the state entered by change.
    /// </summary>
    public void SwitchGS(GameState gs)
    {
        if (mSwitchGS.Count > 0)
        {
            GameState top = mSwitchGS[mSwitchGS.Count - 1];
            mSwitchGS.RemoveAt(mSwitchGS.Count - 1);
            Leave(top);
        }
        else
            pCurrentGS.Deactivity();
        mSwitchGS.Add(gs);
        gs.SwitchGS();
    }

    /// <summary>
    /// Ends the switched states (the top one and those it replaced); the state entered by change goes on.
    /// </summary>
    public void PopSwitchGS()
    {
        if (mSwitchGS.Count == 0)
            return;
        ClearSwitchGS();
        mMainGS.Activity();
    }

    /// <summary>
    /// Drops every switched state, the top one first.
    /// </summary>
    public void ClearSwitchGS()
    {
        for (int i = mSwitchGS.Count - 1; i >= 0; --i)
        {
            GameState gs = mSwitchGS[i];
            mSwitchGS.RemoveAt(i);
            Leave(gs);
        }
    }

    private void Leave(GameState gs)
    {
        gs.Deactivity();
        gs.GameStateGoingUnload();
        gs.Destroy();
    }

    protected override void OnSystemUpdate(float deltaTime)
    {
        base.OnSystemUpdate(deltaTime);
        if (pCurrentGS != null)
            pCurrentGS.SystemUpdate(deltaTime);
    }

    public void LateUpdate(float deltaTime)
    {
        if (pInited && pCurrentGS != null)
            pCurrentGS.SystemLateUpdate(deltaTime);
    }

    protected override void OnSystemDestroy()
    {
        base.OnSystemDestroy();
        mSwitchGS.Clear();
        if (mMainGS != null)
            mMainGS.Destroy();
        mMainGS = null;
        mNextGS = null;
    }
}
