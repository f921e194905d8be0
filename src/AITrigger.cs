/*
 * Forwards overlaps with FrontTrigger-layer objects to their AniBase component, calling
 * InTriggerRenderer on enter and OutTriggerRenderer on exit.
 */
using UnityEngine;

public class AITrigger : MonoBehaviour {
	public SEHAIPlayer m_aiPlayer { get; set; }

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == (int)EItemLayer.FrontTrigger)
		{
			AniBase _tAni = other.GetComponent<AniBase>();
			_tAni.InTriggerRenderer();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == (int)EItemLayer.FrontTrigger)
		{
			AniBase _tAni = other.GetComponent<AniBase>();
			_tAni.OutTriggerRenderer();
		}
	}
}
