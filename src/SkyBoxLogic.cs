/*
 * Builds the scene's sky from a prefab chosen by index out of the config manager's sky map table.
 * It parents the prefab under this object and turns on linear fog. It also keeps the prefab's
 * directional light so other code can fetch it through GetSkyLight. SkyPrepareInit asks the config
 * manager to build the table that SetSkyMap_Begin indexes. Each LateUpdate then moves the sky
 * along with the camera's z position.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkyBoxLogic : MonoBehaviour
{
    private Color curFogColor;
    private GameObject curSkyObj;
    private Transform curSkyLight;
    private Light curSkyLightObj;
    private int curStyle;
    private int curIdSkyMap;
    private int curHeight;

    private float fogEndDistance = 130f;
    private float fogStartDistance = 1f;

    private Color DesertFogColor = new Color(0.80784315f, 0.48235294f, 0.30588236f, 1f);
    private Color ForestFogColor = new Color(0.5411765f, 0.73333335f, 0.94509804f, 1f);
    private Color IceFogColor = new Color(0.5411765f, 0.73333335f, 0.94509804f, 1f);
    private Color RainFogColor = new Color(0.13333334f, 0.17254902f, 0.34509805f, 1f);

    private string SkyLightName = "DirectionalLight";

    public static SkyBoxLogic Instance
    {
        set;
        get;
    }

    public int GetSkyStyle()
    {
        return curStyle;
    }

    public void SkyPrepareInit()
    {
        CfgCollectorManager.Instance.InitSkyMapData();
    }

    public void SetSkyMap_Begin(int idSkyMap)
    {
        // Fog is linear from 1 to 130 units, so an object 65.5 units away is half fogged: (65.5 -
        // 1) / (130 - 1) = 0.5.
        RenderSettings.fog = true;
        RenderSettings.fogMode = FogMode.Linear;

        RenderSettings.fogStartDistance = fogStartDistance;
        RenderSettings.fogEndDistance = fogEndDistance;

        // The old sky instance is destroyed before curSkyObj is overwritten. An out-of-range
        // idSkyMap throws on the lookup after curIdSkyMap has already changed.
        SkyClean();
        curIdSkyMap = idSkyMap;

        curSkyObj = Instantiate(CfgCollectorManager.Instance.pSkyMapData[idSkyMap]) as GameObject;

        curSkyObj.transform.parent = transform;
        curSkyObj.transform.localPosition = Vector3.zero;
        curSkyObj.transform.localEulerAngles = Vector3.zero;

        // Transform.Find with a plain name only searches direct children, so the light must sit
        // directly under the prefab's root; otherwise GetSkyLight returns null.
        curSkyLight = curSkyObj.transform.Find(SkyLightName);
        if (curSkyLight != null)
        {
            curSkyLightObj = curSkyLight.GetComponent<Light>();
        }
        else
        {
            curSkyLightObj = null;
        }
    }

    public int GetCurIdSkyMap()
    {
        return curIdSkyMap;
    }

    public Light GetSkyLight()
    {
        return curSkyLightObj;
    }

    private void SkyClean()
    {
        if (curSkyObj != null)
        {
            Destroy(curSkyObj);
        }
    }

    void LateUpdate()
    {
        if (MoveBallCamera.Instance != null)
        {
            // Once the camera exists, x and y are pinned to zero every frame, which overrides the
            // height set by InitSkyBox.
            gameObject.transform.position = new Vector3(0, 0, MoveBallCamera.Instance.transform.position.z);
        }
    }

    public void InitSkyBox()
    {
        gameObject.transform.position = new Vector3(0, curHeight, 0);
    }

    public void SetState(bool flag)
    {
        if (gameObject.transform.childCount != 0)
        {
            // Hides only the first child, which is the sky instance when it is the sole child.
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void Release()
    {
        SetState(false);
    }
}
