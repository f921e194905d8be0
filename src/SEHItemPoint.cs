/*
 * A track marker that scripts AI moves. When a Character-layer collider with an SEHAIPlayer among
 * its parents enters, mEAiPointDir selects a jump, a roll, or one or two lane moves left or right.
 */
using UnityEngine;

public class SEHItemPoint : MonoBehaviour
{
	public EAiPointDir mEAiPointDir;

	/// <summary>
	/// A Character-layer object steers the AI that entered the trigger; other characters are
	/// ignored.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.transform.gameObject.layer == (int)EItemLayer.Character && SEHCharacterManager.Instance.pLstAIPlayer.Count > 0)
		{
			SEHAIPlayer _ai = other.GetComponentInParent<SEHAIPlayer>();
			if (_ai == null)
				return;
			switch (mEAiPointDir)
			{
				case EAiPointDir.Up:
					_ai.CallJump();
					break;
				case EAiPointDir.Down:
					_ai.CallRoll();
					break;
				case EAiPointDir.L1:
					_ai.CallLMove(1);
					break;
				// L2 and R2 issue two single-lane moves in a row.
				case EAiPointDir.L2:
					_ai.CallLMove(1);
					_ai.CallLMove(1);
					break;
				case EAiPointDir.R1:
					_ai.CallRMove(1);
					break;
				case EAiPointDir.R2:
					_ai.CallRMove(1);
					_ai.CallRMove(1);
					break;
			}
		}
	}
}
