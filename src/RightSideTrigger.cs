/*
 * On entering an Obstacle-layer collider, makes the character given by SetCharacter faint with
 * vector (1, 2, 0).
 */
using UnityEngine;

public class RightSideTrigger : MonoBehaviour
{
	private SEHCharacter m_character;

	public void SetCharacter(SEHCharacter _character)
	{
		m_character = _character;
	}

	void OnTriggerEnter(Collider other)
	{
		//判断是不是障碍物
		if (other.gameObject.layer == (int)EItemLayer.Obstacle)
		{
			m_character.Faint(new Vector3(1f, 2f, 0f));
		}
	}
}
