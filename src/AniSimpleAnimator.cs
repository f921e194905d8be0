/*
 * Drives an Animator through trigger-based states. AniSimpleAnimator fills a dictionary with an
 * Idle and a Start state object, each wrapping the Animator and a trigger of the same name. Init
 * switches to Idle and StartAni switches to Start. ChangeStateAnimator resets the previous state's
 * trigger before it sets the new one, so no stale trigger is left pending.
 */
using System.Collections.Generic;
using UnityEngine;

    /// <summary>
    /// 动画触发器的名称.
    /// </summary>
    public class SimpleAnimatorDef {
		//============脚本============
		//静止
		public const string IdleFSM = "Idle";
		public const string StartFSM = "Start";
    }

    public class SimpleAnimatorBase {
        protected Animator baseAnimator;
        protected string TriggerName;
        public SimpleAnimatorBase(Animator ani, string triggerName) {
            baseAnimator = ani;
            TriggerName = triggerName;
        }
        /// <summary>
        /// Reports the length of whatever state layer 0 is in at the moment of the call.
        /// </summary>
        public virtual float GetLength() {
            return baseAnimator.GetCurrentAnimatorStateInfo(0).length;
        }
        public virtual void Enter() {
            baseAnimator.SetTrigger(TriggerName);
        }
        public virtual void Exit() {
            baseAnimator.ResetTrigger(TriggerName);
        }
    }
    //============脚本============
    //静止
    public class Idle_AnimatorFSM : SimpleAnimatorBase {
        public Idle_AnimatorFSM(Animator ani, string triggerName) : base(ani, triggerName) {
        }
    }
    public class Start_AnimatorFSM : SimpleAnimatorBase {
        public Start_AnimatorFSM(Animator ani, string triggerName) : base(ani, triggerName) {
        }
    }
public class AniSimpleAnimator:AniBase
{
	protected Animator ObjAnimator;
	protected SimpleAnimatorBase CurAnimator;
	protected Dictionary<string,SimpleAnimatorBase> AnimatorDic;
	public AniSimpleAnimator():base(){
		
	}
	
	public override void Init ()
	{
		base.Init ();
		
		CurAnimator = null;
		
		ObjAnimator = base.transform.GetChild(0).GetChild(0).GetComponent<Animator>();
		// The dictionary is built only on the first Init. Later Inits reuse entries that hold the
		// Animator found that first time.
		if(AnimatorDic == null){
			AnimatorDic = new Dictionary<string, SimpleAnimatorBase>();
			//静止
			AnimatorDic.Add(SimpleAnimatorDef.IdleFSM, new Idle_AnimatorFSM(ObjAnimator,SimpleAnimatorDef.IdleFSM));
			AnimatorDic.Add(SimpleAnimatorDef.StartFSM, new Start_AnimatorFSM(ObjAnimator,SimpleAnimatorDef.StartFSM));
		}
		ChangeStateAnimator(AnimatorDic[SimpleAnimatorDef.IdleFSM]);
	}

	public override void StartAni ()
	{
		base.StartAni ();
		ChangeStateAnimator(AnimatorDic[SimpleAnimatorDef.StartFSM]);
	}
	/// <summary>
	/// Returns the value of GetLength read right after the new trigger is set.
	/// </summary>
	protected float ChangeStateAnimator(SimpleAnimatorBase animation) {
        if (CurAnimator != null) {
            CurAnimator.Exit();
        }
        CurAnimator = animation;
        CurAnimator.Enter();
        return CurAnimator.GetLength();
    }
}
