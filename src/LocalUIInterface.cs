/*
 * Starts and ticks the local game's managers from one scene object.
 */
using UnityEngine;

public class LocalUIInterface : MonoBehaviour
{

    public LocalUIInterface()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Input and path come before the hero, whose Init registers with InputManager and reads
        // the path's start point.
        InputManager.Instance.Init();
        LocalPathManager.Instance.Init();
        LocalCameraManager.Instance.Init();
        LocalHeroManager.Instance.Init();
    }

    // Update is called once per frame
    void Update()
    {
        float tmpDeltaTime = TimeManager.deltaTime;

        LocalHeroManager.Instance.Update(tmpDeltaTime);
        InputManager.Instance.Update(tmpDeltaTime);
        LocalPathManager.Instance.Update(tmpDeltaTime);
        LocalCameraManager.Instance.Update(tmpDeltaTime);
    }

}
