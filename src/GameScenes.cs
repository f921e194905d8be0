using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes' start: the scenes themselves are not shipped, so when one is loaded this creates the
/// root objects it would hold and sets them going.
/// </summary>
public static class GameScenes
{
    public const string Local = "Local";

    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    private static void Register()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        switch (scene.name)
        {
            case Local:
                // A fresh start: the systems of an earlier run are torn down and start anew.
                SingletonNoMono<SystemManager>.Instance.RemoveSystem();
                new GameObject("LocalUIInterface").AddComponent<LocalUIInterface>();
                break;
            case "DL":
                // The DL menu: the saved player first (its music and sound switches), then the root
                // starts the systems and its game states enter the DL menu.
                SingletonNoMono<SystemManager>.Instance.RemoveSystem();
                RCPlayerData.Instance.Load();
                new GameObject("GameInterface").AddComponent<GameInterface>();
                GameStateManager.Instance.ChangeGS<GSSelect>();
                break;
        }
    }
}
