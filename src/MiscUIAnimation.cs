/*
 * Helpers here spawn short-lived UI and particle effects. The static methods load a prefab through
 * ObjectLoader, instantiate and name a copy, and release the loaded resource handle. They then
 * place the copy and schedule its destruction after a tween or default duration. EffectPlay works
 * the same way but keeps the copy in obscore, records an ID and can leave looping effects for the
 * caller; HPAnimationShow instead tweens an existing object toward a screen-derived canvas
 * position.
 */
using UnityEngine;
using UGUI;
using UnityEngine.UI;
public class MiscUIAnimation
{
    /// <summary>
    /// This holds the effect instance created by the latest EffectPlay call and is overwritten on
    /// each call.
    /// </summary>
    public GameObject obscore = null;
    int mId = 0;
    public int pId
    {
        get { return mId; }
        set { mId = value; }
    }
    /// <summary>
    /// 血量增加动画
    /// </summary>
    /// <param name="WaveObject"></param>
    public static void HPAnimationShow(GameObject WaveObject,Vector3 v3)
    {
        // Offsets are computed against a fixed 720x1280 space; the scale ratio uses the real screen size.
        int w = 720;
        int h = 1280;

        Debug.LogError("Screen.width="+Screen.width+" Screen.height="+Screen.height);
        float width = WaveObject.GetComponent<RectTransform>().sizeDelta.x;
        float height = WaveObject.GetComponent<RectTransform>().sizeDelta.y;
        int hpRow = SingletonNoMono<DLGameGlobalData>.Instance.hpRowMax;
        float offsetx = w / 2 - WaveObject.GetComponent<RectTransform>().localPosition.x - WaveObject.GetComponent<RectTransform>().sizeDelta.x / 2;
        float offsety = h / 2 - WaveObject.GetComponent<RectTransform>().localPosition.y - WaveObject.GetComponent<RectTransform>().sizeDelta.y / 2;
        float offsetY = GameData.Instance.CurHp >= hpRow ? offsety + height : offsety;
        CanvasScaler scaler = GameObject.Find("Canvas").gameObject.GetComponent<CanvasScaler>();
        float refW = scaler.referenceResolution.x;
        float refH = scaler.referenceResolution.y;
        // This mirrors the CanvasScaler match blend: the width ratio weighted by (1 - match) plus
        // the height ratio weighted by match. For example, a 1080x1920 screen against a 720x1280
        // reference gives 1.5 for any match value.
        float trueRatio = (float)Screen.width / scaler.referenceResolution.x * (1 - scaler.matchWidthOrHeight) + (float)Screen.height / scaler.referenceResolution.y * scaler.matchWidthOrHeight;

        Vector2 screenPoint = UnityEngine.RectTransformUtility.WorldToScreenPoint(CameraManager.Instance.pMainCamera.pCamera, v3);
        // The screen point is converted to canvas units and y is negated. For example, the point
        // (540, 960) at a ratio of 1.5 becomes (360, -640).
        Vector3 canvasPos = new Vector3(screenPoint.x / trueRatio, -(screenPoint.y / trueRatio), 0f); 
        Vector3 v33 = canvasPos + new Vector3(100, -200, 0);
        // The tween runs over one second, from the computed canvas position to the origin.
        UITweenPosition.Begin(WaveObject, 1f,canvasPos, Vector3.zero);
        
    }

    /// <summary>
    /// 显示加分
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="score"></param>
    /// <param name="prefabObject"></param>
    public static void BounsFontShow(Transform parent,int score=5,string prefabObject=null)
    {
        
        GameObject obscore;
        ResGameObject res = ObjectLoader.LoadGameObject(prefabObject, true);
        float time=1f;
        if (res != null)
        {
            obscore = GameObject.Instantiate(res.pPrefab);
            obscore.name = "BounsOB";
            obscore.SetActive(true);

            // The resource handle is released right after instantiation; only the instantiated
            // copy is used from here on.
            res.Destroy();

            obscore.transform.SetParent(parent);
            obscore.transform.localScale = Vector3.one;
            obscore.transform.localPosition = Vector3.zero;
            obscore.transform.localRotation = Quaternion.identity;

            Transform bonusNum=obscore.transform.Find("BounsChild/BounsTxt");
            // The lifetime stays at 1 second unless the text child exists and its parent carries a
            // UITweenPosition; in that case the object lives for that tween's duration.
            if(bonusNum)
            {
                bonusNum.GetComponent<Text>().text = "+"+score.ToString();
                UITweenPosition pos = obscore.transform.Find("BounsChild").GetComponent<UITweenPosition>();
                if (pos)
                {
                    time = pos.duration;
                }
            }
            GameObject.Destroy(obscore, time);
        }
        
    }

    /// <summary>
    /// 展示分数
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="score"></param>
    /// <param name="prefabObject"></param>
    public static void UpdateScoreShow(Transform tf, int score=0, string prefabObject=null)
    {
        GameObject obscore;
        ResGameObject res = ObjectLoader.LoadGameObject(prefabObject, false);
        float time=3f;
        if (res != null)
        {
            obscore = GameObject.Instantiate(res.pPrefab);
            obscore.name = "ObScore";
            obscore.SetActive(true);

            res.Destroy();

            // The copy is positioned by world position rather than parented, so it stays where the
            // target was at spawn and does not follow it.
            obscore.transform.position = tf.position;

            Transform gameScore=obscore.transform.Find("GameScore");
            if(gameScore)
            {
                gameScore.GetComponent<Text>().text = "+"+score.ToString();
                UITweenPosition pos=gameScore.GetComponent<UITweenPosition>();
                if(pos)
                {
                    time = pos.duration;
                }
            }
            GameObject.Destroy(obscore,time);
        }
        
    }
    /// <summary>
    /// 特效播放
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="Path"></param>
    public static float EffectStaticPlay(Transform tf,string Path, Vector3 v3,UIBoxBase uiBoxBase=null)
    {
        // The name is the text after the last slash; for example, "Effects/Fire" gives "Fire".
        // With no slash, LastIndexOf returns -1 and the whole path is used.
        string effectName = Path.Substring(Path.LastIndexOf('/') + 1, Path.Length - Path.LastIndexOf('/') - 1);
        ResGameObject res = ObjectLoader.LoadGameObject(Path, true);
        float time = 2f;//默认2s消失
        if (res != null)
        {
            GameObject effectObj;
            effectObj = GameObject.Instantiate(res.pPrefab);
            effectObj.name = effectName;
            effectObj.SetActive(true);
            res.Destroy();
            effectObj.transform.SetParent(tf);
            effectObj.transform.localScale = v3;
            // After Instantiate and SetParent, the copy's world position still equals the prefab's
            // stored position, and that value becomes its local offset under the parent.
            effectObj.transform.localPosition = effectObj.transform.position;

            Renderer[] rens = effectObj.GetComponentsInChildren<Renderer>();
            // Renderers take the panel canvas's sorting layer and order, so the effect draws at
            // that canvas's depth. Without a panel they keep the prefab's sorting.
            if (rens != null && uiBoxBase != null)
            {
                foreach (Renderer ren in rens)
                {
                    ren.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                    ren.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                }
            }
            GameObject.Destroy(effectObj, time);

        }

        // The fixed 2-second lifetime is returned so callers can wait it out, even when loading
        // failed and nothing was spawned.
        return time;
    }

   
    /// <summary>
    /// 播放特效
    /// </summary>
    /// <param name="tf"></param>
    /// <param name="Path"></param>
    public ParticleSystem EffectPlay(Transform tf, string Path, Vector3 v3, UIBoxBase uiBoxBase=null,int ID=0,bool loopFlag=false,bool canveSpe=false)
    {
        pId = ID;

        string str = Path.Substring(Path.LastIndexOf('/') + 1, Path.Length - Path.LastIndexOf('/') - 1);
        ResGameObject res = ObjectLoader.LoadGameObject(Path, true);
        float time = 2f;//默认2s消失
        if (res != null)
        {
            obscore = GameObject.Instantiate(res.pPrefab);
            obscore.name = str;
            obscore.SetActive(true);
            res.Destroy();
            obscore.transform.SetParent(tf);
            obscore.transform.localScale = v3;
            obscore.transform.localPosition = obscore.transform.position;

            Renderer[] rens = obscore.GetComponentsInChildren<Renderer>();
            if (rens != null && uiBoxBase != null)
            {
                foreach (Renderer ren in rens)
                {
                    ren.sortingLayerName = uiBoxBase.pCanvas.sortingLayerName;
                    // With canveSpe set, renderers go one order below the canvas, so the effect
                    // draws behind that panel's UI.
                    if (!canveSpe)
                    {
                        ren.sortingOrder = uiBoxBase.pCanvas.sortingOrder;
                    }
                    else
                    {
                        ren.sortingOrder = uiBoxBase.pCanvas.sortingOrder-1;
                    }

                   
                }
            }
            // The lifetime is the root ParticleSystem's duration when one exists, otherwise 2
            // seconds; a duration of 1.5 destroys the copy after 1.5 seconds.
            ParticleSystem pcl = obscore.GetComponent<ParticleSystem>();
            if(pcl)
            {
                time = pcl.duration;
            }
            
            // Looping effects are not scheduled for destruction, so the caller must remove obscore
            // itself.
            if (!loopFlag)
            {
                GameObject.Destroy(obscore, time);
            }
            // This returns the first ParticleSystem on the copy or its children. It returns null
            // when there is none or loading failed, so callers must check for null.
            ParticleSystem pcl2 = obscore.GetComponentInChildren<ParticleSystem>();
            if (pcl2)
            {
                return pcl2;
            }

        }

        return null;
    }
}
