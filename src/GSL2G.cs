/*
 * Winning phase of normal mode: on activation it plays the opening screen effect and starts a
 * coroutine. That coroutine waits 0.7 seconds, clears roles and the environment, then pops back to
 * the state saved on the switch stack.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
//胜利游戏游戏阶段类

/**
 *@brief 游戏阶段处理类,
 * 1）播放庆祝屏幕特效
 * 2）清理角色与环境
 * 3）返回上一游戏阶段
 */
public class GSL2G : GameState
{
    public GSL2G()
        : base()
    {
        mGameMode = EGameMode.NormalGame;
        mGameState = EGameState.GSL2G;
    }

    public override void  SwitchGS()
    {
        base.SwitchGS();
    }

    protected override void OnActivity()
    {
        base.OnActivity();
        ScreenEffectManager.Instance.CreateScreenEffect((uint)EScreenEffectType.GameOpenning);
        GameInterface.Instance.DoCoroutine(new MonoCoroutine(SwitchBattle), null);
    }

    protected override void OnDeactivity()
    {
        base.OnDeactivity();
    }

	private IEnumerator SwitchBattle (ParamTable pt) 
	{
		// The clearing steps run only after this delay, so the screen effect is already playing
		// while roles and environment are removed.
		yield return new WaitForSeconds(0.7f);
        RoleService.Instance.ClearRole();
        EnvironmentManager.Instance.ReleaseEnvironment();
        GameStateManager.Instance.PopSwitchGS();
	}
}
