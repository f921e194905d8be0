using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    const string StartPointName = "StartPoint";
    const string EndPointName = "EndPoint";

    void OnTriggerEnter(Collider other)
    {
        // Only an object on layer 26 touching the point named StartPoint advances to the next
        // road; the trigger then disables itself, so each point fires at most once until
        // re-enabled.
        if(other.gameObject.layer == 26 && transform.name.Equals(StartPointName))
        {
            BoxCollider tempCol = transform.GetComponent<BoxCollider>();
            if(tempCol != null)
            {
                tempCol.enabled = false;
            }
            SceneSectionManager.Instance.CreateLogic_ScenePoint();
        }
    }
}
