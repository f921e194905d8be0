using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes' start: the scenes themselves are not shipped, so when one is loaded this creates the
/// root objects it would hold and sets them going.
/// </summary>
public static partial class GameScenes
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
                // A fresh start: the systems of an earlier run are torn down and start anew; the blank
                // track gets its banked sides.
                SingletonNoMono<SystemManager>.Instance.RemoveSystem();
                LocalTrackParts();
                new GameObject("LocalUIInterface").AddComponent<LocalUIInterface>();
                break;
            case "1":
                // MBStartPanel's back: scene "1" is the racing game's menu. The ball run's root goes
                // with the systems it tore down; the menu starts anew as Main.
                if (GameInterface.Instance != null)
                    Object.DestroyImmediate(GameInterface.Instance.gameObject);
                goto case Main;
            case Main:
                // The racing game: the saved player is loaded before anything reads it, then the
                // root starts the systems (the tables the race's parts read) and enters the main menu.
                SingletonNoMono<SystemManager>.Instance.RemoveSystem();
                RCPlayerData.Instance.Load();
                new GameObject("GameInterface").AddComponent<GameInterface>();
                RaceParts();
                GameStateManager.Instance.ChangeGS<GSMain>();
                TrackObjectParts();
                break;
            case Crazy:
            case "Empty":
                // The ball run; MBBlackPanel reloads it through the scene "Empty". The blank track
                // objects and road pieces get their parts first.
                TrackObjectParts();
                RoadParts();
                MoveBallManage.EnterScene(scene.name == Crazy);
                break;
            case "Arena":
                // The bumper-car arena: the parts of its blank art, car models, the main screen with the
                // saved car, its main panel.
                ArenaParts();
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
            case "Ladder":
            {
                // The cake tower: a canvas holding the camera (one cake layer, 55 canvas units, is one
                // world unit), the panels and the score; the player above the start floor; the game
                // manager. The cake and rocket prefabs nobody ships get their tag and collider here.
                CreatObj.GetInstance().ObjPoolClear();
                GameObject cake = (GameObject)Resources.Load("Ladder/cake"), rocket = (GameObject)Resources.Load("Ladder/rocket");
                cake.tag = "Ground";
                cake.GetComponent<BoxCollider2D>().size = new Vector2(3f, 1f);
                cake.GetComponent<CreatCake>();
                rocket.tag = "Rocket";
                rocket.GetComponent<BoxCollider2D>();

                Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
                cam.tag = "MainCamera";
                cam.orthographic = true;
                cam.orthographicSize = 6;
                Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
                canvas.renderMode = RenderMode.ScreenSpaceCamera;
                canvas.worldCamera = cam;
                canvas.transform.position = Vector3.zero;
                canvas.transform.localScale = Vector3.one / 55f;
                cam.transform.SetParent(canvas.transform, false);
                Ladder_UI ui = canvas.gameObject.AddComponent<Ladder_UI>();
                ui.canvas = canvas.transform;

                GameObject player = new GameObject("Player");
                player.transform.position = new Vector3(0, -5, 80);
                player.AddComponent<SpriteRenderer>();
                player.AddComponent<Animator>();
                player.AddComponent<Rigidbody2D>();
                // Its collider, 0.25 over its feet: standing 0.3 over a layer it touches the next one
                // sliding in, not the one beneath.
                GameObject body = new GameObject("Collider");
                body.transform.SetParent(player.transform, false);
                body.transform.localPosition = new Vector3(0, 0.7f, 0);
                body.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.9f);
                new GameObject("RocketEffect").transform.SetParent(player.transform, false);
                player.transform.GetChild(1).gameObject.SetActive(false);
                ui.p_player = player.AddComponent<Ladder_Player>();
                ui.p_player.m_Camera = cam.transform;

                Transform uiPanel = Ui(canvas.transform, "UIPanel", 0, 0).transform;
                Ui(Ui(uiPanel, "StartButton", 0, -100, ui.StartButton).transform, "ClothesButton", 0, -100).AddComponent<Image>();
                Ui(uiPanel, "PauseButton", 560, 300, ui.PauseButton).transform.localScale = Vector3.zero;
                Transform again = Ui(canvas.transform, "AgainPanel", 0, 0).transform;
                ui.maxScoreText = Ui(again, "MaxScore", 0, 200).AddComponent<Text>();
                ui.scoreText = Ui(again, "Score", 0, 120).AddComponent<Text>();
                Ui(again, "ResurgenceButton", 0, 0, ui.ClickResurgenceButton);
                Ui(again, "AgainButton", 0, -100, ui.AgainButton);
                Ui(again, "MenuButton", 0, -200, ui.showMainPanel);
                again.gameObject.SetActive(false);
                Transform pause = Ui(canvas.transform, "PausePanel", 0, 0).transform;
                Ui(pause, "ContinueButton", 0, 100, ui.ContinueButton);
                Ui(pause, "AgainButton", 0, 0, ui.AgainButton);
                Ui(pause, "BackButton", 0, -100, ui.cc);
                pause.gameObject.SetActive(false);
                Transform textPanel = Ui(cam.transform, "TextPanel", 0, 300).transform;
                ui.m_maxScoreText = Ui(Ui(cam.transform, "UIPanel", 0, 0).transform, "myMaxScore", 0, 200).AddComponent<Text>();

                GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
                manager.cakeParent = new GameObject("Cakes").transform;
                manager.cakeParent.position = new Vector3(0, 0, 80);
                // The start floor (a Ground without CreatCake, the player's "first layer") is the scene's ground:
                // the player knocked off the tower falls onto it and stops there, weightless until a revive.
                manager.startFloor = new GameObject("Floor", typeof(BoxCollider2D)).transform;
                manager.startFloor.tag = "Ground";
                manager.startFloor.GetComponent<BoxCollider2D>().size = new Vector2(100f, 1f);
                manager.startFloor.SetParent(manager.cakeParent, false);
                manager.startFloor.localPosition = new Vector3(0, -5.3f, 0);
                manager.scoreText = Ui(textPanel, "Score", 0, 0).AddComponent<Text>();
                manager.scoreText.transform.localScale = Vector3.zero;
                manager.pauseBtn = uiPanel.Find("PauseButton");
                manager.comboText = new GameObject("ComboEffect").AddComponent<Text>();
                manager.layerEffest = Ui(textPanel, "LayerEffect", 0, -100);
                manager.recordEffest = Ui(textPanel, "RecordEffect", 0, -150);
                manager.layerEffest.SetActive(false);
                manager.recordEffest.SetActive(false);
                break;
            }
            case "Hop":
            {
                // The hop game: the camera, the block parent with its spawn effect, the player with its
                // effects (PlayerOperate first: Player's Start uses what PlayerOperate's Start finds),
                // and the canvas with the score, the pause and the result panels.
                CreatObj.GetInstance().ObjPoolClear();
                Camera cam = new GameObject("Main Camera").AddComponent<Camera>();
                cam.tag = "MainCamera";
                cam.orthographic = true;
                new GameObject("jump_effect6").transform.SetParent(new GameObject("BlockParent").transform, false);

                Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
                UIManager ui = canvas.gameObject.AddComponent<UIManager>();
                ui.bgCamera = cam;
                ui.scoreText = Ui(canvas, "Score", 0, 300).AddComponent<Text>();
                ui.scoreText.text = "0";
                Ui(canvas, "PauseButton", 560, 300, ui.PauseButton);
                ui.pausePanel = Ui(canvas, "PausePanel", 0, 0);
                ((RectTransform)ui.pausePanel.transform).sizeDelta = new Vector2(1280, 720);
                ui.pausePanel.AddComponent<Image>();
                Ui(ui.pausePanel.transform, "ContinueButton", 0, 0, ui.ContinueButton);
                ui.pausePanel.SetActive(false);
                ui.resultPanel = Ui(canvas, "ResultPanel", 0, 0);
                ((RectTransform)ui.resultPanel.transform).sizeDelta = new Vector2(1280, 720);
                ui.resultPanel.AddComponent<Image>();
                ui.resultScoreText = Ui(ui.resultPanel.transform, "Score", 0, 100).AddComponent<Text>();
                Ui(ui.resultPanel.transform, "ResurgenceButton", 0, -100, ui.ResurgenceButton);
                ui.resultPanel.SetActive(false);

                GameObject player = new GameObject("Player");
                player.AddComponent<SpriteRenderer>();
                player.AddComponent<Animator>();
                player.AddComponent<AudioSource>();
                for (int i = 1; i <= 5; i++)
                {
                    GameObject effect = new GameObject("jump_effect" + i);
                    effect.transform.SetParent(player.transform, false);
                    if (i == 2) effect.AddComponent<TrailRenderer>();
                    effect.SetActive(false);
                }
                player.AddComponent<PlayerOperate>();
                ui.player = player.AddComponent<Player>();
                break;
            }
            case "Plane":
            {
                // Plane mode: its section manager, the camera looking straight down from 68 above the
                // plane's height (where its clicks land), and the plane; each set as the instance and
                // started, as nothing in its code does.
                PlaneSectionManager section = new GameObject("PlaneSectionManager").AddComponent<PlaneSectionManager>();
                section.Init();
                GameObject cam = new GameObject("PlaneCamera");
                cam.AddComponent<Camera>();
                cam.transform.eulerAngles = new Vector3(90, 0, 0);
                PlaneCamera.Instance = cam.AddComponent<PlaneCamera>();
                PlaneCamera.Instance.Init();
                GameObject plane = new GameObject("PlanePlayer");
                plane.AddComponent<AniBase>();
                PlanePlayer.Instance = plane.AddComponent<PlanePlayer>();
                PlanePlayer.Instance.Init();
                section.SetActionStart(true);
                break;
            }
            case "RoleTest":
            {
                // The role test: the runner (a CharacterController and an Animator) handed to RoleTest
                // before its Awake, as the scene's inspector would.
                GameObject role = new GameObject("Role");
                role.AddComponent<CharacterController>();
                role.AddComponent<Animator>();
                GameObject test = new GameObject("RoleTest");
                test.SetActive(false);
                test.AddComponent<RoleTest>().pObj = role;
                test.SetActive(true);
                break;
            }
            case "DL":
                // The DL menu: the saved players first (the racing one holds the music and sound
                // switches), then the root starts the systems and its game states enter the DL menu.
                SingletonNoMono<SystemManager>.Instance.RemoveSystem();
                RCPlayerData.Instance.Load();
                DataCenter.Instance.Load();
                new GameObject("GameInterface").AddComponent<GameInterface>();
                GameStateManager.Instance.ChangeGS<GSSelect>();
                break;
        }
    }

    /// <summary>
    /// A UI object of a scene at an anchored position; with a click action it is a button.
    /// </summary>
    private static GameObject Ui(Transform parent, string name, float x, float y, UnityEngine.Events.UnityAction click = null)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>().SetParent(parent, false);
        ((RectTransform)go.transform).anchoredPosition = new Vector2(x, y);
        if (click != null) { go.AddComponent<Image>(); go.AddComponent<Button>().onClick.AddListener(click); }
        return go;
    }
}
