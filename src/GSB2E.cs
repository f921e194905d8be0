/*
 * Exits an endless-mode battle: activation shows a G2B screen effect and starts a coroutine that,
 * after a delay, clears roles, exits the game scene, releases the environment and pops the game
 * state.
 */
using UnityEngine;
using System.Collections;

public class GSB2E : GameState {

	public GSB2E(){
		mGameMode = EGameMode.EndlessGame;
		mGameState = EGameState.GSB2E;
	}
	
	public override void SwitchGS (){
		base.SwitchGS ();
		
	}

	protected override void OnActivity (){
		base.OnActivity ();
		
		ScreenEffectManager.Instance.CreateScreenEffect((uint)EScreenEffectType.G2B);
		GameInterface.Instance.DoCoroutine(new MonoCoroutine(this.SwitchBattle), null);
	}
	
	protected override void OnDeactivity (){
		base.OnDeactivity ();
	}

	IEnumerator SwitchBattle(ParamTable pt){
		// Teardown waits these 1.4 seconds, so the scene stays loaded while the screen effect
		// plays.
		yield return new WaitForSeconds(1.4f);

		RoleService.Instance.ClearRole ();
		CreateBattleSpaceManager.Instance.ExitGameScene ();
		EnvironmentManager.Instance.ReleaseEnvironment ();
		
		GameStateManager.Instance.PopSwitchGS();
	}	
}
