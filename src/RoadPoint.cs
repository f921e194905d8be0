using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    const string StartPointName = "StartPoint";
    const string EndPointName = "EndPoint";

    void OnTriggerEnter(Collider other)
    {
        // The trigger disables itself on the first contact of a collider on layer 26, so each point
        // fires at most once until re-enabled.
        if(other.gameObject.layer != 26)
        {
            return;
        }
        BoxCollider tempCol = transform.GetComponent<BoxCollider>();
        if(tempCol != null)
        {
            tempCol.enabled = false;
        }

        // Only an object on layer 26 touching the point named StartPoint advances to the next
        // road.
        if(other.gameObject.layer == 26 && transform.name.Equals(StartPointName))
        {
            SceneSectionManager.Instance.CreateLogic_ScenePoint();
        }
    }
}
