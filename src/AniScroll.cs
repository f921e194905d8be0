/*
 * Moves a rolling prop forward along its facing while optionally spinning one child node and
 * rocking another from side to side. Init finds the spin node, the shake node beneath it and a
 * shadow child. ResetBaseData turns the config value into a speed, and UpdateBehaviour applies
 * spin, shake and movement each frame unless bit 8 of state is set.
 */
using UnityEngine;

/// <summary>
/// 卷的也用这类.
/// </summary>

/// <summary>
/// 滚动也是专门写的类.Basket Ball
/// </summary>
public class AniScroll:AniBase
{
	const string ShadowName = "shadow";
	
	float MinSpeed = 3f;
	float Speed;
	
	public bool UseScroll;						//激活滚动
	Transform ScrollTf;							//自转节点
	public float SelfRotation;					//自转速度
	Transform ShadowTf;							//影子节点
	
	public bool UseShake;						//晃动
	Transform ShakeNode;
	public float ShakeDegree;
	public float ShakeStrength;
	int ShakeLR;
	float CurShakeDegree;
	
	public bool UseSimulationGravity;			//模拟重力
	public float SimulationGravityHeight;		//高度	

	public AniScroll():base(){
		
	}
	public override void Init ()
	{
		base.Init ();
		
		ScrollTf = base.transform.GetChild(0).GetChild(0);
		ScrollTf.localEulerAngles = Vector3.zero;
		
		ShakeNode = base.transform.GetChild(0).GetChild(0).GetChild(0);
		ShakeNode.localEulerAngles = Vector3.zero;
		CurShakeDegree = 0f;
		ShakeLR = 1;
		
		int count = base.transform.GetChild(0).childCount;
		for (int i = 0; i < count; i++) {
			// When several children contain "shadow", the last one found is kept.
			if(base.transform.GetChild(0).GetChild(i).name.Contains(ShadowName)){
				ShadowTf = base.transform.GetChild(0).GetChild(i);
			}
		}
	}
	public override void ResetBaseData (int baseData)
	{
		base.ResetBaseData (baseData);
		// baseData is used directly as the forward speed. Magnitudes under MinSpeed are zeroed, so
		// 2 gives 0 while -5 moves backward at 5.
		Speed = baseData;
		if(MinSpeed > Mathf.Abs(Speed)){
			Speed = 0;
		}
	}
	public override void UpdateBehaviour (float deltaTime, Vector3 pos,int state,int section)
	{
		base.UpdateBehaviour (deltaTime, pos,state,section);
		
		if((state >> 8 & 1) == 1) return;
		
		if(UseScroll){
			// Spin and shake are applied per frame and are not scaled by time.
			ScrollTf.Rotate(new Vector3(SelfRotation,0f,0f));
		}
		if(UseShake){
			// Rocks between ±ShakeDegree by ShakeStrength per frame. With 10 and 4 the angle runs
			// 0, 4, 8, 12, 8 and so on, so it can overshoot by up to one step.
			if(CurShakeDegree <= -ShakeDegree){
				ShakeLR = 1;
			}else if(CurShakeDegree >= ShakeDegree){
				ShakeLR = -1;
			}
			if(ShakeLR == 1){
				CurShakeDegree += ShakeStrength;
				Vector3 v3 = ShakeNode.localEulerAngles;
				v3.z = CurShakeDegree;
				ShakeNode.localEulerAngles = v3;
			}else if(ShakeLR == -1){
				CurShakeDegree -= ShakeStrength;
				Vector3 v3 = ShakeNode.localEulerAngles;
				v3.z = CurShakeDegree;
				ShakeNode.localEulerAngles = v3;
			}
		}
		if(Speed != 0){
			MoveLogic();
			if(UseSimulationGravity){
				GroudLogic(SimulationGravityHeight);
			}
		}
	}
	protected void MoveLogic(){
		targetOffV3 = this.transform.rotation * Vector3.forward * Speed * Time.deltaTime;
		
		//重力下落
		if(InGravity){
			// The flag is cleared once applied, so each time it is set it adds only one frame of
			// downward drop.
			InGravity = false;
			targetOffV3 += this.transform.rotation * Vector3.down * GravitySpeed * Time.deltaTime;
		}
		
		this.transform.position += targetOffV3;
	}
}
