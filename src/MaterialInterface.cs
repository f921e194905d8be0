/*
 * Component exposing a public, inspector-serialized list of materials; Start does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

//程序编制的(UI)材质播放接口

public class MaterialInterface : MonoBehaviour {

	public List<Material> MaterList = new List<Material>();	

	void Start () {	
	
	}	

}
