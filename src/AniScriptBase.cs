/*
 * Runs a scripted object through a list of timed actions parsed from config strings. ResetBaseData
 * flattens the configured script IDs into ScriptActionList. Each update, ScriptLogic refreshes the
 * road number under the object, arms the script once the target comes within SenseTriggerDis, and
 * then ScritpStateUpdate advances a state machine. Animation_ScriptEXE turns each action into a
 * state plus a duration held in curTime and maxTime. The move states finish through MoveAction,
 * which returns to Start for the next action.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class ScriptAction{
	public ScriptEditor Type;
	public float Time;
	public Vector3 V3;
	private Vector3 OriginalV3;
	/// <summary>
	/// Parses one action of the form "type:time_x*y*z_flag". For "1:2.5_3*0*4_1", Type is enum
	/// value 1, Time is 2.5, V3 is first the normalized (0.6,0,0.8), and the flag 1 restores the
	/// raw (3,0,4). Missing sections leave V3 at zero.
	/// </summary>
	public ScriptAction(string _analysis){
		List<string> parts = new List<string>(_analysis.Split('_'));
		for (int i = 0; i < parts.Count; i++) {
			if(i == 0){
				List<string> fields = new List<string>(parts[i].Split(':'));
				Type = (ScriptEditor)(int.Parse(fields[0]));
				Time = float.Parse(fields[1], CultureInfo.InvariantCulture);
			}else if(i == 1){
				List<string> fields = new List<string>(parts[i].Split('*'));
				// A vector section without exactly three components is ignored, so V3 and
				// OriginalV3 stay zero.
				if(fields.Count == 3){
					Vector3 v3 = new Vector3(float.Parse(fields[0], CultureInfo.InvariantCulture),float.Parse(fields[1], CultureInfo.InvariantCulture),float.Parse(fields[2], CultureInfo.InvariantCulture));
					OriginalV3 = v3;
					V3 = v3.normalized;
				}
			}else if(i == 2){
				if(int.Parse(parts[i]) == 1){
					V3 = OriginalV3;
				}
			}
		}
	}
}

/// <summary>
/// 剧本编辑器对象基类.
/// </summary>

public class AniScriptBase:AniBase {	
	protected bool UseScript;				//激活脚本
	protected float SenseTriggerDis;		//触发距离
	protected float Speed;					//速度
	protected bool UseCycle;					//解除周期控制
	
	protected ScriptState mScriptState;		//当前状态
	protected bool UseScriptCycle;			//使用周期
	
	protected float curTime;
	protected float maxTime;
	/// <summary>
	/// These are diagonal unit directions, forward plus left or right, in the object's local frame;
	/// each has an x of about ±0.707.
	/// </summary>
	protected Vector3 CutToLeft = new Vector3(-1,0,1).normalized;
	protected Vector3 CutToRight = new Vector3(1,0,1).normalized;
	protected int listScriptID;
	protected List<ScriptAction> ScriptActionList;
	
	private RaycastHit[] underHits;
	private float RAY_GROUND_NUM = 4.0f;												//下射线长度
	public AniScriptBase ():base(){
		
	}
	public override void Init ()
	{
		base.Init ();
		
		// Starting at -1 makes the first advance in Start land on index 0. With curTime and
		// maxTime both 0, Start waits one frame (0 > 0 is false) before it runs the first action.
		listScriptID = -1;
		curTime = 0f;
		maxTime = 0f;
		UseScriptCycle = true;
		
		mScriptState = ScriptState.None;
		mDetermineRoadNum = RoadInitNameID;
	}
	public override void ResetBaseData(int baseData)
	{
		base.ResetBaseData (baseData);
		CfgCollectorManager cm = CfgCollectorManager.Instance;
		VarSpeedData vsd = cm.pVarSpeedDataEditor[baseData];
		
		UseScript = vsd.UseScript;
		SenseTriggerDis = vsd.SenseTriggerDis;
		Speed = vsd.Speed;
		UseCycle = vsd.UseCycle;
		
		// PropScript is a '|'-separated list of script IDs. Each ID's ActionStruct is itself a
		// '|'-separated list of actions, and all of them are appended in order into one flat list.
		// A non-numeric ID makes int.Parse throw.
		List<string> PropList = new List<string>(vsd.PropScript.Split('|'));
		ScriptActionList = new List<ScriptAction>();
		foreach(string ps in PropList){
			List<string> ActionList = new List<string>(cm.pPropScriptDataEditor[int.Parse(ps)].ActionStruct.Split('|'));
			foreach(string item in ActionList){
				ScriptActionList.Add(new ScriptAction(item));
			}
		}
		
		// Idle means the script is loaded but not yet triggered; ScriptLogic switches to Start
		// once the target is close enough.
		mScriptState = ScriptState.Idle;
	}
	public override void UpdateBehaviour (float deltaTime, Vector3 pos,int state,int section)
	{
		base.UpdateBehaviour (deltaTime, pos,state,section);
		ScriptLogic(deltaTime,pos,state,section);
	}
	protected void ScriptLogic(float deltaTime, Vector3 pos,int state,int section){
		if(!UseScript) return;
		if(!UseScriptCycle) return;
		
		// The road number is refreshed before the state update so that Animation_ScriptEXE sees
		// the road under the object on this frame.
		GetUnderRoadNum();
		
		mWithTargetDis = Vector3.Distance(this.transform.position,pos);
		// Only Idle reacts to distance; after Start, the script keeps running whatever the
		// distance.
		if(mScriptState == ScriptState.Idle)
			if(mWithTargetDis < SenseTriggerDis)
				mScriptState = ScriptState.Start;
		ScritpStateUpdate(deltaTime,pos,state,section);
	}
	protected void GetUnderRoadNum(){
		// Only the first hit is used, and its transform name must be an integer string or
		// int.Parse throws. With no hit, the road falls back to RoadInitNameID.
		underHits = PhysicsAllCheck(Vector3.zero,Vector3.down,RAY_GROUND_NUM,23);
		
		if(underHits == null || underHits.Length == 0){
			mDetermineRoadNum = RoadInitNameID;
		}else{
			foreach (RaycastHit hit in underHits) {
				mDetermineRoadNum = int.Parse(hit.transform.name);
				break;
			}
		}
	}
	protected void ScritpStateUpdate(float deltaTime, Vector3 pos,int state,int section){
		switch(mScriptState){
		case ScriptState.Start:
			// Start advances once the previous duration has passed. After a wrap with UseCycle
			// false, UseScriptCycle is cleared, so ScriptLogic stops calling this method from the
			// next frame on.
			if(curTime > maxTime){
				listScriptID ++;
				if(listScriptID >= ScriptActionList.Count){
					listScriptID = 0;
					if(!UseCycle){
						UseScriptCycle = false;
					}
				}
				Animation_ScriptEXE(ScriptActionList[listScriptID],ref curTime,ref maxTime,mDetermineRoadNum);
			}else{
				curTime += Time.deltaTime;
			}
			break;
		// Next is set for a skipped lateral action. It returns to Start with zeroed times, so the
		// following action begins one frame later.
		case ScriptState.Next:
			ChangeToStart();
			break;
		case ScriptState.Static:
			if(curTime > maxTime){
				ChangeToStart();
			}else{
				curTime += Time.deltaTime;
			}
			break;
		case ScriptState.MoveLeft:
			MoveAction(Vector3.left,Speed);
			break;
		case ScriptState.MoveRight:
			MoveAction(Vector3.right,Speed);
			break;
		case ScriptState.MoveForward:
			MoveAction(Vector3.forward,Speed);
			break;
		case ScriptState.CutToLeft:
			MoveAction(CutToLeft,Speed);
			break;
		case ScriptState.CutToRight:
			MoveAction(CutToRight,Speed);
			break;
		case ScriptState.HorizontalToLeft:
			MoveAction(Vector3.left,Speed);
			break;
		case ScriptState.HorizontalToRight:
			MoveAction(Vector3.right,Speed);
			break;
		}
	}
	/// <summary>
	/// The ref parameters receive the object's own curTime and maxTime. The timer restarts, and the
	/// action's Time becomes the default duration.
	/// </summary>
	protected void Animation_ScriptEXE(ScriptAction _scriptAction,ref float _curTime,ref float _maxTime,int _roadNum)
	{
		ScriptAction sa = _scriptAction;
		_curTime = 0;
		_maxTime = sa.Time;
		switch (sa.Type) {
		case ScriptEditor.Static:
			mScriptState = ScriptState.Static;
			break;
		case ScriptEditor.MoveLeft:
			mScriptState = ScriptState.MoveLeft;
			break;
		case ScriptEditor.MoveRight:
			mScriptState = ScriptState.MoveRight;
			break;
		case ScriptEditor.MoveForward:
			mScriptState = ScriptState.MoveForward;
			break;
		case ScriptEditor.CutLeft:
			// A lateral action is skipped (Next) when the object is already on the edge road in
			// that direction or when no road was found.
			if(_roadNum == RoadMostLeftNameID || _roadNum == RoadInitNameID){
				mScriptState = ScriptState.Next;
			}else{
				mScriptState = ScriptState.CutToLeft;
				// The duration is chosen so the sideways travel is 2 units. With Speed 4, x is 4 ×
				// -0.707 = -2.83, so maxTime is 0.71 s and the sideways distance is 2.83 × 0.71 ≈
				// 2. For the horizontal moves, Speed 4 gives 2 / 4 = 0.5 s.
				_maxTime = Mathf.Abs(2f / (Speed * CutToLeft).x);
			}
			break;
		case ScriptEditor.CutRight:
			if(_roadNum == RoadMostRightNameID || _roadNum == RoadInitNameID){
				mScriptState = ScriptState.Next;
			}else{
				mScriptState = ScriptState.CutToRight;
				_maxTime = Mathf.Abs(2f / (Speed * CutToRight).x);
			}
			break;
		case ScriptEditor.HorizontalLeft:
			if(_roadNum == RoadMostLeftNameID || _roadNum == RoadInitNameID){
				mScriptState = ScriptState.Next;
			}else{
				mScriptState = ScriptState.HorizontalToLeft;
				_maxTime = Mathf.Abs(2f / (Speed * Vector3.left).x);
			}
			break;
		case ScriptEditor.HorizontalRight:
			if(_roadNum == RoadMostRightNameID || _roadNum == RoadInitNameID){
				mScriptState = ScriptState.Next;
			}else{
				mScriptState = ScriptState.HorizontalToRight;
				_maxTime = Mathf.Abs(2f / (Speed * Vector3.right).x);
			}
			break;
		}
	}
	protected void ChangeToStart(){
		mScriptState = ScriptState.Start;
		maxTime = 0f;
		curTime = 0f;
	}
	/// <summary>
	/// Moves along _v3, rotated into the object's facing, at _speed units per second until maxTime
	/// has passed, then hands control back to Start.
	/// </summary>
	protected void MoveAction(Vector3 _v3,float _speed){
		if(curTime > maxTime){
			ChangeToStart();
		}else{
			curTime += Time.deltaTime;
			this.transform.position += ((this.transform.rotation) * _v3) * _speed * Time.deltaTime;
		}
	}
}
