using UnityEngine;

/// <summary>
/// Handles what the character's front runs into: obstacles stop it, and front items either fly off
/// or stop it.
/// </summary>
public class FrontTrigger : MonoBehaviour
{
	private SEHCharacter m_character;

	public void SetCharacter(SEHCharacter _character)
	{
		m_character = _character;
	}

	void OnTriggerEnter(Collider other)
	{
		//判断是不是障碍物
		if (other.transform.gameObject.layer == (int)EItemLayer.Obstacle)
		{
			m_character.Die(EDieType.Stop);
			// Hides the obstacle's great-grandparent, so obstacle colliders need at least three
			// parent levels.
			other.transform.parent.parent.parent.gameObject.SetActive(false);
		}
		else if (other.transform.gameObject.layer == (int)EItemLayer.FrontTrigger)
		{
			// Skill bit 2 (value 4) is read from the character this trigger belongs to; an AI has no
			// skills.
			int _iSkill = m_character.pCharacterSkill == null ? 0 : m_character.pCharacterSkill.GetSkill();
			// Example: skill value 5 is binary 101, bit 2 is set, so the item flies off and the
			// character is not stopped.
			if ((_iSkill >> (int)RoleSkills.Invincible & 1) == 1)
			{
				other.GetComponent<ItemBase>().FlyRecycleParent();
			}
			else
			{
				m_character.Die(EDieType.Stop);
				other.GetComponent<ItemBase>().RecycleParent();
			}
		}
	}
}
