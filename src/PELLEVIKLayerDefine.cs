/*
 * Collects Unity layer indices, plus a road point that picks a random neighbouring point.
 */
using UnityEngine;

public class PELLEVIKLayerDefine
{
    /// <summary>
    /// These are layer indices (0 to 31), not masks; a raycast mask is 1 &lt;&lt; index, so ground
    /// is 1 &lt;&lt; 13 = 8192.
    /// </summary>
    public const int Layer_Ground_Index = 13;
    public const int Layer_CharacterSkill_Index = 11;

    // layer
    public const int Layer_Obstacle_Index = 18;     //障碍物
    public const int Layer_Wall_Index = 14;         //墙壁

    //以下不是物理碰撞用的
    public const int Layer_Character_Index = 17;    //角色
    public const int Layer_SkillTrigger_Index = 9;  //技能触发器
    public const int Layer_RoadPoint_Index = 16;    //路径点
}

public class PELLEVIKRoadPoint : MonoBehaviour
{
    public GameObject m_leftPoint;
    public GameObject m_rightPoint;

    /// <summary>
    /// Returns a neighbour's world position, not a normalized direction. Random.Range(0, 3) yields
    /// 0, 1 or 2. On 0 the left point is preferred and on 1 the right, each falling back to the
    /// other if it is missing. A roll of 2, or both points null, returns Vector3.zero.
    /// </summary>
    public Vector3 GetDir()
    {
        Vector3 dir = Vector3.zero;
        int rand = Random.Range(0, 3);
        if (rand == 0)
        {
            if (m_leftPoint != null)
            {
                return m_leftPoint.transform.position;
            }
            else if (m_rightPoint != null)
            {
                return m_rightPoint.transform.position;
            }
        }
        else if (rand == 1)
        {
            if (m_rightPoint != null)
            {
                return m_rightPoint.transform.position;
            }
            else if (m_leftPoint != null)
            {
                return m_leftPoint.transform.position;
            }
        }
        return dir;
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
