using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 技能攻击区域: every other car whose hit box enters it is knocked away from it and electrified,
/// once a car each time the area is shown.
/// </summary>
public class CharacterSkillTrigger : MonoBehaviour
{
    private ColCarPlayer m_usePlayer;
    private Vector3 m_initScale;
    private List<ColCarPlayer> m_lstHitPlayer = new List<ColCarPlayer>();

    void Awake()
    {
        m_initScale = transform.localScale;
    }

    void OnEnable()
    {
        m_lstHitPlayer.Clear();
    }

    public void SetScaler(float _scaler)
    {
        transform.localScale = m_initScale * _scaler;
    }

    public void SetUsePlayer(ColCarPlayer _player)
    {
        m_usePlayer = _player;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.gameObject.layer != PELLEVIKLayerDefine.Layer_Character_Index)
            return;
        CCCharacterCol col = other.GetComponent<CCCharacterCol>();
        if (col == null || col.m_player == m_usePlayer || m_lstHitPlayer.Contains(col.m_player))
            return;
        m_lstHitPlayer.Add(col.m_player);
        col.m_player.ImpactDirMove(transform.position, m_usePlayer, col.m_type);
        col.m_player.SetAnomalyStatus(ColEnum.AnomalyStatus.Lightning);
    }
}
