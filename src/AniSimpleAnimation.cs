/*
 * Plays legacy Animation clips on the model node: the clip named Idle at Init and the clip named
 * Start when StartAni is called. Clip names are found by scanning the component's states. A clip
 * that is absent leaves its name null, and PlayAni then does nothing.
 */
using UnityEngine;

public class AniSimpleAnimation : AniBase {
	
	protected const string IdleName = "Idle";
	protected const string StartName = "Start";
	
	protected Animation ObjAnimation;
	protected string ActionIdleName;
	protected string ActionStartName;
	public AniSimpleAnimation():base(){
		
	}
	public override void Init ()
	{
		base.Init ();
		ObjAnimation = base.transform.GetChild(0).GetChild(0).GetComponent<Animation>();
		if(ObjAnimation != null){
			foreach (var item in ObjAnimation) {
				AnimationState ast = item as AnimationState;
				if(ast.name.Equals(IdleName)){
					ActionIdleName = ast.name;
				}else if(ast.name.Equals(StartName)){
					ActionStartName = ast.name;
				}
			}
		}
		PlayAni(ActionIdleName);
	}
	public override void StartAni ()
	{
		base.StartAni ();
		PlayAni(ActionStartName);
	}
	protected void PlayAni(string name){
		if(ObjAnimation != null){
			if(name != null && name != string.Empty){
				// PlayNow starts the clip at once instead of waiting behind queued clips.
				ObjAnimation.PlayQueued(name,QueueMode.PlayNow);
			}
		}
	}
}
