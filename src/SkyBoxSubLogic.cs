/*
 * Shows a second sky built from entry 4 of the config sky map table, placed at the world origin.
 * CleanSkyBox only hides it, and the next InitSkyBox destroys the old instance before building a
 * new one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyBoxSubLogic : MonoBehaviour
{
    private GameObject curSkyObj;

    public static SkyBoxSubLogic Instance
    {
        set;
        get;
    }

    public void InitSkyBox()
    {
        SkyClean();

        // Reactivates the object after CleanSkyBox hid it.
        gameObject.SetActive(true);
        gameObject.transform.position = new Vector3(0, 0, 0);

        curSkyObj = Instantiate(CfgCollectorManager.Instance.pSkyMapData[4]) as GameObject;
        curSkyObj.transform.parent = transform;
        curSkyObj.transform.localPosition = Vector3.zero;
    }

    void LateUpdate()
    {
    }

    public void CleanSkyBox()
    {   
        gameObject.SetActive(false);       
    }

    private void SkyClean()
    {
        if (curSkyObj != null)
        {
            Destroy(curSkyObj);
        }
    }
}
