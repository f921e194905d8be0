using UnityEngine;

/// <summary>
/// Unity creates MonoBehaviours, so add this as a component instead of constructing it with new.
/// </summary>
public class MixingScriptData : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
