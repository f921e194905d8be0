using UnityEngine;

public class CCAiPlayerTrigger : MonoBehaviour
{
    /// <summary>
    /// Layer indices compared against the layer of any collider entering this trigger.
    /// </summary>
    private const int WallLayer = PELLEVIKLayerDefine.Layer_Wall_Index;
    private const int RoadPointLayer = PELLEVIKLayerDefine.Layer_RoadPoint_Index;

    private ColCarAiPlayer m_aiPlayer;
    // Use this for initialization
    private void Start()
    {
        // The AI player is read from the parent, so this trigger must sit on a child of the AI car
        // object.
        m_aiPlayer = transform.parent.GetComponent<ColCarAiPlayer>();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Wall contact is checked first, so a wall-layer collider never reaches the road point
        // branch.
        if (other.transform.gameObject.layer == WallLayer)
        {
            m_aiPlayer.SetAiBehavior(ColCarAiPlayer.AiBehavior.ColWall);
        }
        else if (other.transform.gameObject.layer == RoadPointLayer)
        {
            Vector3 roadPoint = other.GetComponent<PELLEVIKRoadPoint>().GetDir();

            Debug.LogError("roadPoint = " + roadPoint);
            // A zero direction from the road point is ignored, which leaves the current behaviour
            // and direction unchanged.
            if (Vector3.Distance(roadPoint, Vector3.zero) != 0f)
            {
                m_aiPlayer.SetRoadPointDir(roadPoint);
                m_aiPlayer.SetAiBehavior(ColCarAiPlayer.AiBehavior.MovePoint);
            }
        }
    }
}
