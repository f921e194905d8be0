/*
 * Copies the character's pCurRankDis when SetCharacter is called and sorts in ascending order of
 * that copy. The copy is not refreshed later.
 */
using UnityEngine;

public class SEHCharacterRankingDis : System.IComparable<SEHCharacterRankingDis>
{
    public SEHCharacter m_character { get; private set; }

    public float pCurRankDis { get; private set; }

    public void SetCharacter(SEHCharacter _character)
    {
        m_character = _character;
        pCurRankDis = m_character.pCurRankDis;
    }

    public int CompareTo(SEHCharacterRankingDis other)
    {
        return this.pCurRankDis.CompareTo(other.pCurRankDis);
    }
}
