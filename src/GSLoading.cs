/*
 * Transition state in UI mode. JumpGS starts a coroutine that clears the pending switch, unloads
 * the current level and then jumps to the next state. Each step runs one frame after the previous
 * one.
 */
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// @brief 过渡加载场景的逻辑
/// </summary>
public class GSLoading : GameState
{
    private const string SCENE_NAME = "LoadingScreen";
    public GSLoading()
        : base()
    {
        mGameMode = EGameMode.UI;
        mGameState = EGameState.GSLoading;
    }

    public override void JumpGS()
    {
        base.JumpGS();
        GameInterface.Instance.DoCoroutine(new MonoCoroutine(ClearResources), null);
    }

    protected override void OnGameStateGoingUnload()
    {
        base.OnGameStateGoingUnload(); 
    }

    private IEnumerator ClearResources(ParamTable pt)
    {
        GameStateManager.Instance.ClearSwitchGS();
        // Each yield puts the next step in a later frame, so clearing, unloading and jumping never
        // share a frame.
        yield return 0;
        GameInterface.Instance.OnLevelGoingUnload();
        yield return 0;
        GameStateManager.Instance.JmpToGS();
     }
}
