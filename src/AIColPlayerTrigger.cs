/*
 * Fades the AI player this trigger points to: its mesh alpha drops to 0.3 while a Prop-layer
 * object named PropTrigger overlaps, and goes back to 1 when it leaves.
 */
using UnityEngine;

public class AIColPlayerTrigger : MonoBehaviour {
	public SEHAIPlayer m_aiPlayer { get; set; }

	void OnTriggerEnter(Collider other)
	{
		//隐蔽道具进入，变透明
		if (other.gameObject.layer == (int)EItemLayer.Prop && other.gameObject.name == "PropTrigger")
		{
			m_aiPlayer.SetMeshRendererAlpha(0.3f);
		}
	}

	void OnTriggerExit(Collider other)
	{
		//隐蔽道具离开，变不透明
		if (other.gameObject.layer == (int)EItemLayer.Prop && other.gameObject.name == "PropTrigger")
		{
			m_aiPlayer.SetMeshRendererAlpha(1f);
		}
	}
}
