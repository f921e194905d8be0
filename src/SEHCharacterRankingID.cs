/*
 * Copies the character's pRankID when SetCharacter is called. The comparison is reversed, so
 * sorting puts the highest rank ID first.
 */
using UnityEngine;

public class SEHCharacterRankingID : System.IComparable<SEHCharacterRankingID>
{
    public SEHCharacter m_character { get; private set; }

    public int pRankID { get; private set; }

    public void SetCharacter(SEHCharacter _character)
    {
        m_character = _character;
        pRankID = m_character.pRankID;
    }

    public int CompareTo(SEHCharacterRankingID other)
    {
        return other.pRankID.CompareTo(this.pRankID);
    }
}
