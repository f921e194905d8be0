/*
 * Turns overlaps of a child trigger into state on the parent SEHCharacter. Ground-layer contact
 * sets the grounded flag. PhysicalTrigger-layer objects tagged Acc or Slow switch speed-up and
 * slow-down on when they enter and off when they exit. Each callback looks the character up from
 * the parent on first use, since nothing here assigns it.
 */
using UnityEngine;

public class GroundTrigger : MonoBehaviour
{
	private SEHCharacter m_character;

	void OnTriggerEnter(Collider other)
	{
		if (m_character == null)
		{
			m_character = transform.parent.GetComponent<SEHCharacter>();
		}
		//判断是不是地面
		if (other.gameObject.layer == (int)EItemLayer.Ground)
		{
			m_character.SetGround(true);
		}
		//判断是不是体力增长触发器
		if(other.gameObject.layer == (int)EItemLayer.PhysicalTrigger)
		{
			if (other.gameObject.tag == "Acc")
			{
				m_character.CallSpeedUp();
			}
			//判断是不是减速触发器
			else if (other.gameObject.tag == "Slow")
			{
				m_character.SetSlowDownSpeed(true);
			}
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (m_character == null)
		{
			m_character = transform.parent.GetComponent<SEHCharacter>();
		}
		//判断是不是地面
		if (other.gameObject.layer == (int)EItemLayer.Ground)
		{
			// Re-asserted every physics step, so leaving one ground collider while still touching
			// another ends with the flag true again.
			m_character.SetGround(true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (m_character == null)
		{
			m_character = transform.parent.GetComponent<SEHCharacter>();
		}
		//判断是不是地面
		if (other.gameObject.layer == (int)EItemLayer.Ground)
		{
			m_character.SetGround(false);
		}
		//判断是不是体力增长触发器
		if (other.gameObject.layer == (int)EItemLayer.PhysicalTrigger)
		{
			if (other.gameObject.tag == "Acc")
			{
				transform.parent.GetComponent<SEHCharacter>().ResetSpeedUp();
			}
			//判断是不是减速触发器
			if (other.gameObject.tag == "Slow")
			{
				m_character.SetSlowDownSpeed(false);
			}
		}
	}
}
