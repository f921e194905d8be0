/*
 * Pushes a physics body forward along its facing each frame through Rigidbody.MovePosition. It
 * adds one frame of drop when InGravity is set and calls GroudLogic with height 0. Nothing moves
 * while bit 8 of state is set or while Speed is 0.
 */
using UnityEngine;

public class AniTrash:AniBase
{
	Rigidbody Body;
	public float Speed = 10;					//速度
	Vector3 DropDirNormalized = new Vector3(0,1,-1).normalized;
	float DropDirStrength = 20f;
	
	public AniTrash():base(){
		
	}
	public override void Init ()
	{
		base.Init ();
		Body = this.transform.GetComponent<Rigidbody>();
	}
	public override void UpdateBehaviour (float deltaTime, Vector3 pos,int state,int section)
	{
		base.UpdateBehaviour (deltaTime, pos,state,section);
		if((state >> 8 & 1) == 1) return;
		if(Speed != 0){
			MoveLogic();
			GroudLogic(0f);
		}
	}
	void MoveLogic(){
		//前进
		targetOffV3 = this.transform.rotation * Vector3.forward * Speed * Time.deltaTime;
		
		//重力下落
		if(InGravity){
			// The flag is cleared once applied, so each time it is set it adds a single frame of
			// drop.
			InGravity = false;
			targetOffV3 += this.transform.rotation * Vector3.down * GravitySpeed * Time.deltaTime;
		}

		Body.MovePosition(this.transform.position + targetOffV3);
		
	}
	
}
