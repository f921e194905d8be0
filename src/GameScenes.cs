using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes' start: the scenes themselves are not shipped, so when one is loaded this creates the
/// root objects it would hold and sets them going.
/// </summary>
public static class GameScenes
{
    public const string Local = "Local";
    public const string Main = "Main";
    public const string Crazy = "Crazy";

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
            case Main:
                // The racing game: the saved player is loaded before anything reads it, then the
                // root starts the systems and its game states enter the main menu.
                SingletonNoMono<SystemManager>.Instance.RemoveSystem();
                RCPlayerData.Instance.Load();
                new GameObject("GameInterface").AddComponent<GameInterface>();
                GameStateManager.Instance.ChangeGS<GSMain>();
                break;
            case Crazy:
            case "Empty":
                // The ball run; MBBlackPanel reloads it through the scene "Empty".
                MoveBallManage.EnterScene(scene.name == Crazy);
                break;
            case "Arena":
                // The bumper-car arena: car models, the main screen with the saved car, its main panel.
                CCCharacterManage.Instance.AdvanceResLoad();
                CCCharacterManage.Instance.MainInit();
                YZDDUIManage.Instance.GetPanel("PELLEVIKMainPanel").Show();
                break;
            case "Pixel":
            {
                // The colouring game: its data and save; the UI camera prefab nobody ships as a 2D
                // camera drawing its canvas (the painting raycasts from it); the scene's click effect
                // and payment receiver; then the main list.
                JsonLoad.Instance.LoadJson();
                PlayerData.Instance.Load();
                YZDDUIManage.Instance.pCamera2D.orthographic = true;
                YZDDUIManage.Instance.pCanvas.renderMode = RenderMode.ScreenSpaceCamera;
                YZDDUIManage.Instance.pCanvas.worldCamera = YZDDUIManage.Instance.pCamera2D;
                GameObject particle = new GameObject("particle");
                particle.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Particles/Additive"));
                particle.transform.SetParent(new GameObject("clickEffest").transform);
                new GameObject("PaymentManager").AddComponent<PaymentManager>();
                YZDDUIManage.Instance.GetPanel("MainPanel").Show();
                break;
            }
        }
    }
}
