/*
 * Handles the trigger colliders placed around a character. When one of them overlaps another
 * character's CCCharacterCol, it spawns at most one impact effect for the two-sided hit. It also
 * tells its own player to react to the other player through ImpactDirMove, passing this collider's
 * direction.
 */
using UnityEngine;

public class CCCharacterCol : MonoBehaviour
{

    /// <summary>
    /// The collider's side of the character: front, back, left, right, and the four diagonals. It
    /// is passed to ImpactDirMove.
    /// </summary>
    public enum Type
    {
        F = 0,
        B = 1,
        L = 2,
        R = 3,
        FL = 4,
        FR = 5,
        BL = 6,
        BR = 7
    }

    public Type m_type;

    [HideInInspector]
    public ColCarPlayer m_player;


    void OnTriggerEnter(Collider other)
    {
        // Skips the hit when the other collider's object is this player's own root object.
        if (other.transform.gameObject.layer == PELLEVIKLayerDefine.Layer_Character_Index && m_player.gameObject != other.transform.gameObject)
        {
            CCCharacterCol col = other.GetComponent<CCCharacterCol>();
            if (col != null)
            {
                // Both characters receive this callback. The side that runs first spawns the
                // effect and sets the other player's flag. The other side then sees its own flag
                // set, skips the effect, and clears the first player's flag.
                if (!m_player.m_bIsOnlyColEff)
                {
                    GameObject coliEff = SEHEffectManage.Instance.CreateEffect("impact_front");
                    // Placed at the point on the other collider's bounds nearest to this collider,
                    // raised 0.3 units.
                    coliEff.transform.position = other.ClosestPointOnBounds(transform.position) + new Vector3(0f, 0.3f, 0f);
                    col.m_player.m_bIsOnlyColEff = true;
                }
                else
                {
                    col.m_player.m_bIsOnlyColEff = false;
                }
                m_player.ImpactDirMove(transform.position, col.m_player, m_type);
            }
        }
    }

}
