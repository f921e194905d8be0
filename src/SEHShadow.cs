/*
 * Each frame, moves a shadow object onto the ground beneath its target and turns it to match the
 * target's heading and roll.
 */
using UnityEngine;
using System.Collections.Generic;

//影子脚本
public class SEHShadow : MonoBehaviour {
    private Vector3 initPos;
    public GameObject target;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if (target == null)
        {
            Debug.LogError("影子目标空");
            return;
        }
        Vector3 pos = target.transform.position;
        // The ray starts 0.5 above the target, so ground at the target's own height is still hit;
        // only hits on the Ground layer are kept.
        RaycastHit[] hits = Physics.RaycastAll(target.transform.position + new Vector3(0, 0.5f, 0), Vector3.down, float.MaxValue);
        List<float> groundHeights = new List<float>();
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform.gameObject.layer == (int)EItemLayer.Ground)
            {
                groundHeights.Add(hits[i].point.y);
            }
        }
        int nearestIndex = 0;
        float nearestDistance = 0;
        // Picks the hit with the smallest drop below the target. A target at y 5 over ground at 3
        // and 0 gives drops 2 and 5, so 3 wins and the shadow sits at 3.08.
        for (int ii = 0; ii < groundHeights.Count; ii++)
        {
            float dis = pos.y - groundHeights[ii];
            if (ii == 0)
            {
                nearestIndex = 0; nearestDistance = dis;
            }
            else if(dis < nearestDistance)
            {
                nearestIndex = ii; nearestDistance = dis;
            }
        }
        if (groundHeights.Count > 0)
        {
            pos.y = groundHeights[nearestIndex] + 0.08f;
        }
        else
        {
            // With no ground found, the shadow is moved down to y −1000.
            pos.y = -1000;
        }

        this.transform.position = pos;
        this.transform.eulerAngles = new Vector3(0, target.transform.eulerAngles.y + 180, target.transform.eulerAngles.z);
    }
}
