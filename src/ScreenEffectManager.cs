using UnityEngine;

/// <summary>
/// Full-screen effects (ids of EScreenEffectType): each is shown in front of the main camera and
/// goes away after it has played.
/// </summary>
public class ScreenEffectManager
{
    private const string EFFECT_PATH = "Effect/ScreenEffect/{0}";

    private const float EFFECT_TIME = 2f;

    private static ScreenEffectManager mInstance = null;

    public static ScreenEffectManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new ScreenEffectManager();
            }
            return mInstance;
        }
    }

    public void CreateScreenEffect(uint effectId)
    {
        string name = ((EScreenEffectType)effectId).ToString();
        GameObject effect = Object.Instantiate(Resources.Load(string.Format(EFFECT_PATH, name))) as GameObject;
        effect.name = name;
        effect.transform.SetParent(CameraManager.Instance.pMainCamera.transform, false);
        Object.Destroy(effect, EFFECT_TIME);
    }
}
