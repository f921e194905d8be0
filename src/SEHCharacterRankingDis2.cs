/*
 * Takes a copy of pRankingWalkDis that Logic refreshes. The comparison is reversed, so sorting
 * puts the largest walked distance first.
 */
using UnityEngine;

public class SEHCharacterRankingDis2 : System.IComparable<SEHCharacterRankingDis2>
{
    public SEHCharacter m_character { get; private set; }

    public float pRankingWalkDis { get; private set; }

    public void SetCharacter(SEHCharacter _character)
    {
        m_character = _character;
        pRankingWalkDis = m_character.pRankingWalkDis;
    }

    
    public void Logic()
    {
        pRankingWalkDis = m_character.pRankingWalkDis;
    }

    public int CompareTo(SEHCharacterRankingDis2 other)
    {
        return other.pRankingWalkDis.CompareTo(this.pRankingWalkDis);
    }
}
