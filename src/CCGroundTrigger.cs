/*
 * Keeps the owning player's grounded flag in line with a trigger collider: entering or staying in
 * a ground-layer collider sets it, and leaving one clears it. m_player must be assigned before
 * physics callbacks arrive.
 */
using UnityEngine;

public class CCGroundTrigger : MonoBehaviour {

    [HideInInspector]
    public ColCarPlayer m_player;

    void OnTriggerEnter(Collider other)
    {
        if(other.transform.gameObject.layer == PELLEVIKLayerDefine.Layer_Ground_Index)
        {
            m_player.SetIsGround(true);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Leaving one ground collider clears the flag even while another is still touched; this
        // callback sets it again on the next physics step.
        if (other.transform.gameObject.layer == PELLEVIKLayerDefine.Layer_Ground_Index)
        {
            m_player.SetIsGround(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.gameObject.layer == PELLEVIKLayerDefine.Layer_Ground_Index)
        {
            m_player.SetIsGround(false);
        }
    }

}
