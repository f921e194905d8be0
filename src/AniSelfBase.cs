/*
 * Adds optional per-frame behaviours to a prop, each switched on by a public flag: pulling toward
 * a target, spinning, growing, turning into a coin and bobbing. Init resets the model node,
 * collider and scale, and hides the effect until StartAni shows it. UpdateBehaviour then reads
 * bits of state to gate the pull (bit 1), the growth (bit 3) and the coin swap (bit 9).
 */
using UnityEngine;

public class AniSelfBase : AniBase {
	
	protected const string colliderPath = "Collider";
	const string CoinID = "40006";
	const string CoinPath = "Prefabs/GameScene/Prop/xcm_jb";
	//=============================
	Transform NodeTf;
	public int SuckDistance = 5;
	public int  SuckStrength = 10;
	public bool beSuck = false;
	public Vector3 SuckXYZ = Vector3.zero;
	protected Vector3 SuckAddV3;
	public float SelfRotation = 10;						//自转速率
	public bool beRotate = false;
	protected Transform colliderTf;
	
	public bool UseDoubleSize = false;					//开启我要成为巨人模式
	public float MaxScale = 1.5f;						//最大倍数
	public float ScaleStrength = 15f;					//缩放速度
	protected float curScale;							//当前缩放大小
	
	public bool UseEnForceCoin = false;					//加力转换金币
	public bool UseFloat;			//漂浮
	public float FloatHeight = 2f;		//漂浮高度
	public float FloatStrength = 2f;		//漂浮力度
	int FloatDis;					//飘动方向,向上飘还是向下飘
	public bool UseGravity = false;						//重力
	
	public AniSelfBase():base(){
		
	}

	public override void Init ()
	{
		base.Init ();
		// This copy is taken at Init, so later edits to SuckXYZ apply only after the next Init.
		SuckAddV3 = new Vector3(SuckXYZ.x,SuckXYZ.y,SuckXYZ.z);
		
		NodeTf = base.transform.GetChild(0);
		NodeTf.localEulerAngles = Vector3.zero;
		NodeTf.localPosition = Vector3.zero;
		colliderTf = NodeTf.Find(colliderPath);
		if(colliderTf){
			colliderTf.localEulerAngles = Vector3.zero;
		}
		
		base.transform.localScale = Vector3.one;
		curScale = 1.0f;
		
		effectTf = base.transform.GetChild(0).Find(EffectPath);
		if(effectTf){
			effectTf.gameObject.SetActive(false);
		}
		
		FloatDis = 1;
	}
	public override void StartAni ()
	{
		base.StartAni ();
		if(effectTf){
			effectTf.gameObject.SetActive(true);
		}
	}
	public override void UpdateBehaviour (float deltaTime, Vector3 pos,int state,int section)
	{
		base.UpdateBehaviour (deltaTime, pos,state,section);
		mWithTargetDis = Vector3.Distance(this.transform.position,pos);
		//是否吸附自己
		if(beSuck && (state >> 1 & 1) == 1){
			if(mWithTargetDis < SuckDistance){
				if(UseSpeedCoefficient){
					this.transform.position = Vector3.Lerp(this.transform.position , pos , Time.deltaTime * SuckStrength * SEHCharacterManager.Instance.pPlayer.GetSpeedCoefficient())+
											SuckAddV3;
				}else{
					this.transform.position = Vector3.Lerp(this.transform.position , pos , Time.deltaTime * SuckStrength)+
											SuckAddV3;
				}
			}
		}
		if(beRotate){
			//判断是否受重力
			if(UseGravity){
				NodeTf.Rotate(new Vector3(0,SelfRotation,0));
			}else if(colliderTf){
				colliderTf.Rotate(new Vector3(0,SelfRotation,0));
			}
		}
		
		if(UseDoubleSize){
			if((state >> 3 & 1) == 1){
				curScale = Mathf.Lerp(curScale,MaxScale,Time.deltaTime * ScaleStrength);
				base.transform.localScale = Vector3.one * curScale;
			}else{
				// curScale is not reset here, so the next growth resumes from the last scale
				// reached rather than from 1.
				base.transform.localScale = Vector3.one;
			}
		}
		
		if(UseEnForceCoin){
			if((state >> 9 & 1) == 1){
				// The prop hides itself, and a coin prop is added at its position.
				this.gameObject.SetActive(false);
				SceneSectionManager.Instance.AddProp(CoinID,CoinPath,this.transform.position);				
			}
		}
		
		if(UseFloat){
			float y = NodeTf.localPosition.y;
			// Bobs between ±FloatHeight at FloatStrength units per second, reversing direction
			// once it passes either bound.
			if(y > FloatHeight){
				FloatDis = -1;
			}else if(y < -FloatHeight){
				FloatDis = 1;
			}
			NodeTf.localPosition += new Vector3(0,FloatDis * FloatStrength * Time.deltaTime,0);
		}
	}
}
