/*
 * Exits a normal-mode battle with no screen effect: activation starts a coroutine that waits 1.4
 * seconds, clears roles, exits the game scene and releases the environment.
 */
using UnityEngine;
using System.Collections;

public class GSB2G : GameState {

	public GSB2G(){
		mGameMode = EGameMode.NormalGame;
		mGameState = EGameState.GSB2G;
	}
	
	public override void SwitchGS (){
		base.SwitchGS ();
	}

	protected override void OnActivity (){
		base.OnActivity ();

		GameInterface.Instance.DoCoroutine(new MonoCoroutine(this.SwitchBattle), null);
	}
	
	protected override void OnDeactivity (){
		base.OnDeactivity ();
	}

	IEnumerator SwitchBattle(ParamTable pt){
		yield return new WaitForSeconds(1.4f);
		
		RoleService.Instance.ClearRole ();
		CreateBattleSpaceManager.Instance.ExitGameScene ();
		EnvironmentManager.Instance.ReleaseEnvironment ();

		// The game state is popped only after all teardown calls have run.
		GameStateManager.Instance.PopSwitchGS();
	}

}
