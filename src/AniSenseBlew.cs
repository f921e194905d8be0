/*
 * Reacts in two optional ways when a target comes within range. The blow mode spawns one
 * configured prop, may clear the props around it, plays an effect and recycles the object. The
 * launcher mode fires up to LObjectMaxCount configured props upward with random impulses, one per
 * interval, while the target stays in range.
 */
using UnityEngine;

/// <summary>
/// Ani sense blew.
/// </summary>
public class AniSenseBlew:AniBase
{
	const int LObjectMaxCount = 50;
	//发射物最多50个
	const float LObjectMaxTime = 0.02f;
	//每个发射物间隔0.02秒
	//Blew
	public bool UseBlew;		//龙卷风
	public float BlewDic;
	public int BlewObjectID;
	public bool UseBlewCleanObjs;	//龙卷风同时清理周边道具
	public float CleanObjsDic;
	float curBlewDic;
	//Launcher
	public bool UseLauncher;		//发射炮弹
	public float LauncherDic;
	public int LauncherObjectID;
	float curLauncherDic;
	int LObjectCount;
	float LObjectCurTime;
	public AniSenseBlew():base(){
		
	}
	public override void Init ()
	{
		base.Init ();
		
		LObjectCount = 0;
		LObjectCurTime = 0f;
	}
	public override void UpdateBehaviour (float deltaTime, Vector3 pos,int state,int section)
	{
		base.UpdateBehaviour (deltaTime, pos,state,section);
		if(UseBlew){
			curBlewDic = Vector3.Distance(this.transform.position,pos);
			if(curBlewDic < BlewDic){
				// The prop is spawned only when its ID is listed in the unit path table and is
				// above 40000.
				if(CfgCollectorManager.Instance.pUnitPathEditor.ContainsKey(BlewObjectID.ToString()) && BlewObjectID > 40000){
					UnityEngine.Transform trans = SceneSectionManager.Instance.AddProp(BlewObjectID.ToString() ,CfgCollectorManager.Instance.pUnitPathEditor[BlewObjectID.ToString()].Path,Vector3.zero);
					trans.position = this.transform.position;
				}
				if(UseBlewCleanObjs){
					SceneSectionManager.Instance.ClearAroundProps(this.transform.position,CleanObjsDic);
				}
				GameSpawnManager.Instance.SpawnEffect_Pos("EScene_CM_02_007",this.transform.position);
				// Recycling happens on the same frame as the trigger, whether or not a prop was
				// spawned.
				this.gameObject.GetComponent<ItemBase>().RecycleParent();
			}
		}
		if(UseLauncher){
			curLauncherDic = Vector3.Distance(this.transform.position,pos);
			if(curLauncherDic < LauncherDic){
				if(LObjectCount < LObjectMaxCount){
					// The timer runs only while the target is in range and the count is under the
					// cap. It restarts at 0 after each launch, so launches are spaced just over
					// 0.02 s apart in whole frames. LObjectCount is reset only in Init.
					if(LObjectCurTime > LObjectMaxTime){
						LObjectCurTime = 0f;
						LObjectCount ++;
						if(CfgCollectorManager.Instance.pUnitPathEditor.ContainsKey(LauncherObjectID.ToString()) && LauncherObjectID > 40000){
							UnityEngine.Transform trans = SceneSectionManager.Instance.AddProp(LauncherObjectID.ToString() ,CfgCollectorManager.Instance.pUnitPathEditor[LauncherObjectID.ToString()].Path,Vector3.zero);
							// Each prop spawns 2 units above the object along its up axis. Its
							// impulse is ±2 sideways and 15 to 30 upward, turned into the object's
							// frame.
							trans.position = this.transform.position + this.transform.rotation * Vector3.up * 2f;
							Rigidbody body = trans.GetComponent<Rigidbody>();
							if(body != null){
								Vector3 impulse = new Vector3(RandomHelper.GetRandom(-2f,2f),RandomHelper.GetRandom(15f,30f),RandomHelper.GetRandom(-2f,2f));
								body.AddForce(this.transform.rotation * impulse , ForceMode.Impulse);
							}
						}
					}else{
						LObjectCurTime += Time.deltaTime;
					}
				}
			}
		}
	}
}
