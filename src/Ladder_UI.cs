/*
 * Handles the Ladder game's buttons and panels as a scene singleton. Start looks up its buttons
 * and panels by fixed paths under the Canvas. Each handler sets GameManager.status, shows or hides
 * panels, and calls Ladder_Player.Init or Resurgence. Several handlers first check an ad-control
 * string from SystemCaller: when the character at index 3 parses to 1, they show a third-party ad
 * with a slot number.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ladder_UI:MonoBehaviour {
    //----------------------------------------------Start 初始化----------------------------------------

    //开始按钮
    private GameObject startBtn;
    //暂停按钮
    private GameObject pauseBtn;
    //换衣服按钮事件
    private GameObject clothesBtn;
    //再来一次面板
    private GameObject againPanel;
    //暂停面板
    private GameObject pausePanel;
    //换衣服面板
    private GameObject clothesPanel;
    //解锁限制
    private int isLock;
    //单例
    public static Ladder_UI instance;

    //玩家状态脚本
    public Ladder_Player p_player;
    //在结束面板上
    public Text maxScoreText;
    public Text scoreText;
    //在UI上的最高分
    public Text m_maxScoreText;
    //获取Canvas
    public Transform canvas;
    //----------------------------------------------End  初始化-----------------------------------------
    // Use this for initialization
    void Awake() {
        // instance is assigned in Awake so that it is ready before any Start runs, since
        // Ladder_Player reaches the fail panel through it.
        instance = this;
        //显示广告
        SingletonNoMono<SystemCaller>.Instance.DisplayADNotify("4");
    }
    /// <summary>
    /// The lookups depend on the exact child names under the object called Canvas. A missing path
    /// makes Find return null, and the .gameObject access then fails.
    /// </summary>
    void Start() {
        //获取Canvas
        Transform _canvas = GameObject.Find("Canvas").transform;
        //startbutton
        startBtn = _canvas.Find("UIPanel/StartButton").gameObject;
        //pausebutton
        pauseBtn = _canvas.Find("UIPanel/PauseButton").gameObject;
        //clothesbutton
        clothesBtn = _canvas.Find("UIPanel/StartButton/ClothesButton").gameObject;
        //------------------------------Start 获取面板---------------------------------
        //拿到再玩一次面板
        againPanel = _canvas.Find("AgainPanel").gameObject;
        //拿到暂停面板
        pausePanel = _canvas.Find("PausePanel").gameObject;
        //----------------------
        //获取本地的解锁记录
        isLock = PlayerPrefs.GetInt("Lock");
        //------------------------------End  获取面板---------------------------------
    }

    //----------------------------------------------Start 方法处----------------------------------------
    //按钮--------------------------------------------------------play方面-----------------------------------------------------
    //暂停按钮事件
    public void PauseButton() {
        //ADthird-第三方插串广告--暂停点击界面显示
        if (!string.IsNullOrEmpty(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function()) && int.Parse(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function().Substring(3, 1)) == 1)
        {
            // The gate reads the control string twice, and it needs at least four characters with
            // a digit at index 3, or Substring or int.Parse will throw.
            SingletonNoMono<SystemCaller>.Instance.ADThirdShow_Function(3, "4");
        }
        // In Pause status, Ladder_Player.Update returns early, so taps on the pause panel do not
        // make the player jump.
        GameManager.instance.status = GameManager.Status.Pause;
        //显示暂停面板
        pausePanel.SetActive(true);
        //音效
        SoundManager.GetInstance().PlaySound("Ladder/Button");
    }
    //主菜单开始按钮
    public void StartButton(){
        //让主角走动起来
        GameManager.instance.CameraMove();
        //将开始游戏按钮隐藏
        startBtn.SetActive(false);
        //音效
        SoundManager.GetInstance().PlaySound("Ladder/Button");
    }
    //暂停面板继续保钮
    public void ContinueButton() {
        // Going back to Playing lets Ladder_Player.Update poll clicks again from the next frame.
        GameManager.instance.status = GameManager.Status.Playing;
        pausePanel.SetActive(false);
        //音效
        SoundManager.GetInstance().PlaySound("Ladder/Button");
    }
    //继续游戏按钮
    public void AgainButton() {
        //再来一次的时候需要检测是否达到了最高分
        GameManager.instance.maxEffest = true;
        //调用再玩一次的方法
        p_player.Init(true);
        //将物体池中未经处理的物体清空
        CreatObj.GetInstance().RecycleUntreatedOjb();
        //隐藏再玩一次的面板
        againPanel.SetActive(false);
        // Both panels are hidden so that the restart works whether it came from the fail panel or
        // the pause panel.
        pausePanel.SetActive(false);
        //音效
        SoundManager.GetInstance().PlaySound("Ladder/Button");
    }

    //-------------------------------------------------------end-----------------------------------------------------
    //死亡--------------------------------------------------------dead方法-----------------------------------------------------
    //显示再玩一次面板
    public void showAgainPanel() {
        //ADthird-第三方插串广告--复活与再玩仔细面板界面显示
        if (!string.IsNullOrEmpty(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function()) && int.Parse(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function().Substring(3, 1)) == 1)
        {
            // Slot 4 is used when the fail panel opens, and ClickResurgenceButton uses slot 2 when
            // a revive is taken.
            SingletonNoMono<SystemCaller>.Instance.ADThirdShow_Function(4, "4");
        }
        againPanel.SetActive(true);
        //将分数存储到面板上
        maxScoreText.text = GameManager.instance.max_Score.ToString();
        // These scores are copied as they stand when death happens, and the max text is reused by
        // showMainPanel for the main-menu best score.
        scoreText.text = GameManager.instance.my_Score.ToString();
        SoundManager.GetInstance().PlaySound("Ladder/Button");
    }
    //显示主菜单
    public void showMainPanel() {
        //----部分方法
        p_player.Init(false);
        // Init(false) resets the player without moving the camera, and Pause keeps the player idle
        // until the menu starts play again.
        GameManager.instance.status = GameManager.Status.Pause;
        //将物体池中未经处理的物体清空
        CreatObj.GetInstance().RecycleUntreatedOjb();
        //隐藏再玩一次的面板
        againPanel.SetActive(false);
        pausePanel.SetActive(false);
        // The start button is shown again so that StartButton can restart the camera and hide it.
        startBtn.SetActive(true);
        // GameObject.Find returns only active objects, so the score text must be active at this
        // point or localScale will throw.
        GameObject scroeText = GameObject.Find("Canvas/Main Camera/TextPanel/Score");
        // Setting the scale to zero hides the text while leaving it active, so this Find keeps
        // working the next time.
        scroeText.transform.localScale = Vector3.zero;
        //重置按钮
        pauseBtn.transform.localScale = Vector3.zero;
        //在UI上显示最大分数
        m_maxScoreText.text = maxScoreText.text;
        //在主界面就将最高分存储起来
        GameObject maxText = GameObject.Find("Canvas/Main Camera/UIPanel").transform.Find("myMaxScore").gameObject;
        // transform.Find, unlike GameObject.Find, can reach an inactive child, which is why this
        // text can be switched on here.
        maxText.SetActive(true);
        //---------
        //添加音效
        SoundManager.GetInstance().PlaySound("Ladder/Button");
    }
    //----------死亡-----------
    //----中心按钮------------------------------------------------------------方法-----------------------------------------------------
    //打开换衣服面板
    public void clothesButton() {
        clothesPanel.SetActive(true);
    }
    //关闭衣服按钮
    public void CloseClothesButton() {
        clothesPanel.SetActive(false);
    }
    //返回到Menu当中
    public void cc()
    {
        //ADthird-第三方插串广告--退出游戏界面消失
        if (!string.IsNullOrEmpty(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function()) && int.Parse(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function().Substring(3, 1)) == 1)
        {
            // The ad gate runs first, then the banner ad is hidden and the level is reported
            // finished before the scene changes.
            SingletonNoMono<SystemCaller>.Instance.ADThirdShow_Function(1, "1");
        }
        //回退
        SingletonNoMono<SystemCaller>.Instance.HideADNotify("4");
        // The pool is cleared before the scene at build index 1 loads, so no pooled objects are
        // left over from this level.
        SingletonNoMono<SystemCaller>.Instance.FinishLevel("2");
        //Start-清空池操作
        CreatObj.GetInstance().ObjPoolClear();
        //End-清空池操作
        Application.LoadLevel(1);
    }
    //-----------------------------------------------------------end-----------------------------------------------------
    //mask按钮-------------------------------------------------------初始化界面-----------------------------------------------------
    //点击复活 是否观看视频进行复活---------
    public void ClickResurgenceButton() {
        //ADthird-第三方插串广告--复活与再玩仔细面板界面显示
        if (!string.IsNullOrEmpty(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function()) && int.Parse(SingletonNoMono<SystemCaller>.Instance.ADThirdCtl_Function().Substring(3, 1)) == 1)
        {
            // The optional ad is shown first, then the player is revived at once.
            SingletonNoMono<SystemCaller>.Instance.ADThirdShow_Function(2, "4");
        }
        // Resurgence puts the player back at the last landing spot, sets the status to Playing,
        // and re-inits the layer that caused the death.
        p_player.Resurgence();
        //隐藏再玩一次按钮
        againPanel.SetActive(false);
    }
    //----------------------------------------------End  方法处---------------------------------
}
