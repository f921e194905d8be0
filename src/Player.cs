using UnityEngine;
using System.Collections;
using EventSystem = UnityEngine.EventSystems.EventSystem;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Drives one hop per press-and-release: charges while held, launches on release, animates a
/// quadratic arc over several frames, then scores or fails the landing and spawns the next
/// platform.
/// </summary>
public class Player : MonoBehaviour {

    private List<GameObject> blockArray = new List<GameObject>(); //储存台板
    private GameObject currentBlock; //当前生成的台板
    private GameObject lastBlock; //处于静止状态的台板

    private Stauts status; //玩家状态

    /// <summary>
    /// Sign picks the spawn side: positive places the next platform at lower x, negative at higher
    /// x. RangeDiretion only ever sets 0.2 or -0.2.
    /// </summary>
    private float direction = -0.2f; //生成台板时的方向
    private float ActionDirection = -0.2f; //动作执行方向
    private float lastDirection = -0.2f; //生成台板的上个方向
    private float minDistance = 2; //台板生成的最近距离
    private float maxDistance = 4; //台板生成的最远距离
    /// <summary>
    /// Each new platform rises distance * 0.56 in y, so a 3-unit step also climbs 1.68.
    /// </summary>
    private float tanAngle = 0.56f; //生成台板时的 tan 值

    public Transform blockParent;

    private float m_JumpHeight;             // 跳跃高度 根据按键的长短来判定跳起的高度
    private float m_JumpTime = 0.1f;        // 跳跃的总时间
    private float fail_Distance = 0.5f;

    private Vector2 player_Pos; // 玩家位置
    private Vector2 target_Pos; // 创建的 Tag 位置
    private Vector2 l_pos;     // Player 移动位置
    public float jumpDistance;   // 跳的距离
    private float m_time;       // 移动总时间

    private float center_distance; //小人和块的中点距离
    private bool can_Jump = true;          // 玩家是否可以点击button  

    private int perfectScore = 2;        // 增加分数
    public bool clickUI;

    private Transform m_camera;    // 相机 
    private int jump_Num;       //累计跳跃的次数
    private float pScale = 0.42f;   // 玩家的缩放比例
    private float yScale = 0.42f;

    private AudioSource audio;
    public Animator anim;

    private enum Stauts {   // 玩家的状态
        success,
        fail,
        pause,
    }
    void Start() {
        m_camera = GameObject.Find("Main Camera").transform;
        blockParent = GameObject.Find("BlockParent").transform;
        effest6 = GameObject.Find("BlockParent/jump_effect6");
        anim = GetComponent<Animator>();
        Init();
        AddCreatBlock();
        transform.localPosition = new Vector3(-1.4f, 0, 0);
        PlayerOperate.instance.ShowPlayerEffest(2);     //显示玩家出场特效
        player_Pos = transform.localPosition;
        SoundManager.GetInstance().PlaySound("Jump/JU_Start");
        audio = GetComponent<AudioSource>(); //增加audio组件     
        //改变背景颜色
        UIManager.instance.ChangBgColor();                                
        UIManager.instance.can_pause = true;
        start_keepTime = false;
        awardTime = 2.5f;

    }
    private void Init() {
        currentBlock = null;
        //设置开始视角
        PlayerOperate.instance.ChangePlayerAction("r_idel");
        PlayerOperate.instance.HidePlayerEffest(1);   //隐藏特效
        anim.enabled = true;
        anim.SetBool("right", false);
        anim.SetBool("left", true);
        direction = -0.2f;
        status = Stauts.success;
        m_camera.position = new Vector3(0, 1, -10);
        jump_Num = 0;
        clickUI = false;
        blockArray.Clear();
    }
    void Update() {
        if (start_keepTime) {
            awardTime -= Time.deltaTime;
            if (awardTime <= 0) {
                AwardScore(lastBlock.gameObject.name);
                awardTime = 2.5f;
                start_keepTime = false;
            }
        }
        // Input is read only between jumps and while not failed; OnJump below still runs every
        // frame to advance an arc in progress.
        if (can_Jump && status == Stauts.success) {
            if (Input.GetMouseButton(0)) {
                //判断是否点击了ui界面 如果是则点击无效
                if (EventSystem.current.IsPointerOverGameObject()) {
                    clickUI = true;
                }
                if (!audio.isPlaying) {
                    // yScale equals pScale only before any squash this press, so this picks the
                    // first hold sound and clears jumpDistance once per charge.
                    if (yScale == pScale) {  //第一次点击时移除动画
                        anim.enabled = false;
                        if (direction > 0) {
                            PlayerOperate.instance.ChangePlayerAction("l_idel");
                        } else {
                            PlayerOperate.instance.ChangePlayerAction("r_idel");
                        }
                        audio.clip = Resources.Load("Audios/JU_Hold_1") as AudioClip;
                        jumpDistance = 0;
                    } else {
                        audio.clip = Resources.Load("Audios/JU_Hold_2") as AudioClip;
                    }
                    audio.Play();
                }
                // 按下屏幕控制y轴的缩放
                if (yScale >= pScale - 0.25f) {
                    anim.enabled = false;
                    jumpDistance += 0.38f;
                    yScale -= 0.0015f;
                    transform.localScale = new Vector3(pScale, yScale, pScale);
                }
                PlayerOperate.instance.ShowPlayerEffest(1);  //显示加速特效
            }
            //长按结束
            if (Input.GetMouseButtonUp(0)) {
                audio.clip = null;
                // A release with under 5 charge, about 14 held frames, or of a press that began over
                // UI only restores pose and never jumps.
                if (jumpDistance < 5 || clickUI) {
                    clickUI = false;
                    //重置角色等级
                    yScale = pScale;
                    jumpDistance = 0;
                    PlayerOperate.instance.HidePlayerEffest(1); //关闭特效
                    transform.localScale = new Vector3(pScale, yScale, pScale);
                    anim.enabled = true;
                    return;
                }
                start_keepTime = false;
                jump_Num++;             
                // Multiples of 55 match the 5 branch first, so the background does not change on
                // those jumps.
                if (jump_Num % 5 == 0) {
                    // 每跳5次 说一话
                    int voice = Random.Range(1, 3);
                    SoundManager.GetInstance().PlaySound("Jump/JU_Vioce_"+voice);
                } else if(jump_Num % 11 == 0){
                    //每跳11次 改变背景颜色
                    UIManager.instance.ChangBgColor();
                }
               
                //重置角色等级
                yScale = pScale;
                transform.localScale = new Vector3(pScale, pScale, pScale);
                playerDropPos();
                can_Jump = false;
               
                PlayerOperate.instance.HidePlayerEffest(1); //关闭特效
            }
        }
        OnJump();
    }
    /// <summary>
    /// 实例化一个台板
    /// </summary>
    /// <returns></returns>
    GameObject CreatBlock() {
        int iName;
        // Range(1, 100) with ints yields 1..99, so about 5 in 99 draws, plus every 15th platform
        // in the list, give ids 9 to 11.
        int chance = Random.Range(1, 100);
        if (chance <= 5 || (blockArray.Count%15==0&&blockArray.Count!=0)) { // 生成的是特殊块
            iName = Random.Range(9, 12);
        } else {
            int chace_1 = Random.Range(1, 100);
            if (chace_1 > 50) {
                // Int upper bounds are exclusive: normal ids fall in 1..8 or 13..21; 12 is never
                // produced.
                iName = Random.Range(1, 9);
            } else {
                iName = Random.Range(13, 22);
            }
        }

        GameObject obj = CreatObj.GetInstance().GetObj("block" + iName, "Jump", blockParent);

        // On the first call only, a start platform (id 1..6) is placed under the player's spawn
        // point and becomes currentBlock, so AddCreatBlock has a platform to measure from.
        if (currentBlock == null) {
            int num = Random.Range(1, 7);
            GameObject startBlock = CreatObj.GetInstance().GetObj("block" + num, "Jump", blockParent);
            startBlock.transform.position = new Vector3(-1.4f, 0, 0);
            startBlock.transform.SetParent(blockParent);
            blockArray.Add(startBlock);
            currentBlock = startBlock;
            currentBlock.GetComponent<SpriteRenderer>().sortingOrder = 1;
        }
        obj.transform.SetParent(blockParent);
        blockArray.Add(obj);

        return obj;
    }
    /// <summary>
    /// 生成一个新的路台板
    /// </summary>
    void AddCreatBlock() {
        GameObject obj = CreatBlock();

        Vector2 pos;
        float distance = Random.Range(minDistance, maxDistance);
        if (direction > 0) {
            pos.x = currentBlock.transform.position.x - distance;
            pos.y = currentBlock.transform.position.y + distance * tanAngle;
        } else {
            pos.x = currentBlock.transform.position.x + distance;
            pos.y = currentBlock.transform.position.y + distance * tanAngle;
        }
        // Spawned at zero scale and tweened to full size in 0.2 s for a pop-in.
        obj.transform.localScale = Vector3.zero;
        obj.transform.DOScale(Vector3.one, 0.2f);
        obj.transform.position = pos;
        obj.GetComponent<SpriteRenderer>().sortingOrder = 1;
        if (obj.transform.Find("1") != null) {
            obj.transform.Find("1").gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
        }

        // Toggling off then on restarts the spawn effect even if it was already active.
        effest6.transform.position = obj.transform.position;
        effest6.SetActive(false);
        effest6.SetActive(true);

        // After this, lastBlock is the platform the player stands on and currentBlock is the
        // target.
        lastBlock = currentBlock;
        currentBlock = obj;
    }
    /// <summary>
    /// 计算目标位置
    /// </summary>
    private Vector2 CountTagePos() {

        // Consecutive jumps in the same direction measure from the player position; after a turn
        // they measure from the previous target instead. Slope is the player-to-platform line,
        // with distance scaled by 0.2.
        if (lastDirection == direction) {
            target2Pos.x = player_Pos.x - jumpDistance * direction;
            target2Pos.y = player_Pos.y - jumpDistance * ((currentBlock.transform.position.y - player_Pos.y) / (currentBlock.transform.position.x - player_Pos.x))
                * direction;
        } else {
            target2Pos.x = target_Pos.x - jumpDistance * direction;
            target2Pos.y = target_Pos.y - jumpDistance * ((currentBlock.transform.position.y - player_Pos.y) / (currentBlock.transform.position.x - player_Pos.x))
             * direction;
        }
        //根据两点之间距离进行判断
        center_distance = Mathf.Pow((currentBlock.transform.position.x - target2Pos.x), 2) + Mathf.Pow((currentBlock.transform.position.y - target2Pos.y), 2);
        // A near miss, squared distance 0.3 to 1, is nudged 2 charge units (0.4 world units) along
        // the line, toward or away, then re-projected.
        if (center_distance >= 0.3 && center_distance < 1) { //在中心点附近且不能落入水中
            if (direction > 0 && target2Pos.x > currentBlock.transform.position.x || direction <= 0 && target2Pos.y < currentBlock.transform.position.y) {
                // 落入水中
                jumpDistance += 2;
            } else {
                jumpDistance -= 2;
            }
            if (lastDirection == direction) {
                target_Pos.x = player_Pos.x - jumpDistance * direction;
                target_Pos.y = player_Pos.y - jumpDistance * ((currentBlock.transform.position.y - player_Pos.y) / (currentBlock.transform.position.x - player_Pos.x)) * direction;
            } else {
                target_Pos.x = target_Pos.x - jumpDistance * direction;
                target_Pos.y = target_Pos.y - jumpDistance * ((currentBlock.transform.position.y - player_Pos.y) / (currentBlock.transform.position.x - player_Pos.x)) * direction;
            }
        } else {
            target_Pos = target2Pos;
        }
        //计算台板中心点与目标点的之间的距离
        center_distance = Mathf.Pow((currentBlock.transform.position.x - target_Pos.x), 2) + Mathf.Pow((currentBlock.transform.position.y - target_Pos.y), 2);
        return target_Pos;
    }
    private void playerDropPos() {
        CountTagePos();  //计算目标点
        m_JumpHeight = 4;
        jumpDistance = 0; //重置跳跃距离
        if (direction > 0) {
            PlayerOperate.instance.ChangePlayerAction("l_jump");
        } else {
            PlayerOperate.instance.ChangePlayerAction("r_jump");
        }
        // Both branches give 1, so every platform uses a squared landing radius of 1.
        if (currentBlock.gameObject.name == "block7" || currentBlock.gameObject.name == "block8") {
            fail_Distance = 1;
        } else {
            fail_Distance = 1;
        }
        // On success the next platform is spawned and the camera moves immediately, while the
        // player is still in the air.
        if (center_distance <= fail_Distance) {  //判断是否成功
            status = Stauts.success;

            // Direction must change before AddCreatBlock, which reads it to place the new
            // platform.
            RangeDiretion();
            AddCreatBlock();

            CameraOffset();
        } else {
            UIManager.instance.can_pause = false;
            status = Stauts.fail;
            // Raising the target platform's sort order draws it over the player for the miss.
            ChangLayer(1);
            //经过2秒触发游戏失败事件
            StartCoroutine(GameFail());
            awardTime = 2.5f;
            start_keepTime = false;
        }
    }

    void FallOff() {
        transform.DOMoveY(target_Pos.y - 0.5f, 0.3f);
    }
    void OnJump() {
        if (can_Jump) {
            return;
        }
        // Advances 0.03 per frame, so an arc lasts about 34 frames regardless of frame rate.
        m_time += 0.03f;                 //不可点击状态下移动
        if (m_time >= 1) {
            m_time = 0;
            can_Jump = true;
            player_Pos = transform.localPosition;
            // Player_Pos is reset first so the next arc starts from where this one landed.
            if (center_distance <= fail_Distance) {
                if (direction > 0) {
                    ActionDirection = 1;
                    PlayerOperate.instance.ChangePlayerAction("l_idel");
                    anim.SetBool("right", true);
                    anim.SetBool("left", false);
                } else {
                    ActionDirection = 0;
                    PlayerOperate.instance.ChangePlayerAction("r_idel");
                    anim.SetBool("right", false);
                    anim.SetBool("left", true);
                }
            } else if (center_distance <= fail_Distance + 2) {
                if (direction > 0 && target_Pos.x > currentBlock.transform.position.x) {
                    PlayerOperate.instance.ChangePlayerAction("l_rush");
                    PlayerOperate.instance.ShowPlayerEffest(5);
                    FallOff();
                } else if (direction <= 0 && target_Pos.y < currentBlock.transform.position.y) {
                    PlayerOperate.instance.ChangePlayerAction("r_rush");
                    PlayerOperate.instance.ShowPlayerEffest(5);
                    FallOff();
                } else {
                    FallOff();
                }
            } else {
                FallOff();
            }
            if (status == Stauts.success) {
                GetComponent<Animator>().enabled = true;
                // A squared distance below 0.05 is a perfect: scoring grows 2, 4, 6 and stays at 6
                // until a non-perfect resets it to 2.
                if (center_distance < 0.05f) {
                    PlayerOperate.instance.ShowPlayerEffest(4);
                    SoundManager.GetInstance().PlaySound("Jump/JU_Prefect");
                    UIManager.instance.GetScore(perfectScore);
                    perfectScore += 2;
                    if (perfectScore >= 6) {
                        perfectScore = 6;
                    }
                } else {
                    UIManager.instance.GetScore(1);
                    SoundManager.GetInstance().PlaySound("Jump/JU_Good");
                    perfectScore = 2;
                }
                //触发成功台板的一些动作
                if (lastBlock.gameObject.name == "block9" || lastBlock.gameObject.name == "block10" || lastBlock.gameObject.name == "block11") {
                    start_keepTime = true;
                }
            }else {
                SoundManager.GetInstance().PlaySound("Jump/JU_Die");
            }
            return;
        }

        if (m_time > 0.9f) {
            if (direction > 0) {
                PlayerOperate.instance.ChangePlayerAction("l_buffer");
            } else {
                PlayerOperate.instance.ChangePlayerAction("r_buffer");
            }
        }
        //游戏失败图层的转化
        if (status == Stauts.fail && m_time > 0.5f) {
            // Once past mid-arc on an overshoot, the landed-on platform is drawn over the player
            // instead of the target.
            if (direction > 0 && target_Pos.x > currentBlock.transform.position.x || direction <= 0 && target_Pos.y < currentBlock.transform.position.y) {
                ChangLayer(2); //将原始台板放置在最下方
            }
        }
        //Player下降动作
        if (transform.localPosition.y > 2.8f) {
            if (ActionDirection > 0 && m_time > 0.5f) {
                PlayerOperate.instance.ChangePlayerAction("l_drop");
            } else if (ActionDirection <= 0 && m_time > 0.5f) {
                PlayerOperate.instance.ChangePlayerAction("r_drop");
            }
        }
        //控制player的动作
        l_pos.x = (1 - m_time) * (1 - m_time) * player_Pos.x + 2 * m_time * (1 - m_time) * (player_Pos.x + target_Pos.x) / 2 + m_time * m_time * (target_Pos.x);
        l_pos.y = (1 - m_time) * (1 - m_time) * player_Pos.y + 2 * m_time * (1 - m_time) * ((target_Pos.y) + m_JumpHeight) + m_time * m_time * (target_Pos.y);
        transform.localPosition = l_pos;
    }
    /// <summary>
    /// 随机方向
    /// </summary>
    void RangeDiretion() {
        lastDirection = direction;
        var range = Random.Range(1, 3);
        if (range == 1) {
            direction = 0.2f;
        } else {
            direction = -0.2f;
        }
    }
    /// <summary>
    /// 摄像机偏移
    /// </summary>
    float c_xOffset;
    float c_yOffset;
    void CameraOffset() {
        // Camera x centres between the new platform and the landing point; y follows the new
        // platform.
        c_xOffset = (currentBlock.transform.position.x + target_Pos.x) / 2;
        c_yOffset = currentBlock.transform.position.y;
        m_camera.DOMove(new Vector3(c_xOffset, c_yOffset, -10), 1f);
    }
    /// <summary>
    /// 游戏失败
    /// </summary>
    /// <returns></returns>
    IEnumerator GameFail() {
        // Two seconds lets the fall and death sound play before the result panel.
        yield return new WaitForSeconds(2f);
        UIManager.instance.ShowResultPanel();
    }
    /// <summary>
    /// 游戏失败时改变台板层级
    /// </summary>
    /// <param name="_num"></param>
    void ChangLayer(int _num) {
        if (_num == 1) {
            currentBlock.GetComponent<SpriteRenderer>().sortingOrder = 4;
        } else {
            currentBlock.GetComponent<SpriteRenderer>().sortingOrder = 1;
            lastBlock.GetComponent<SpriteRenderer>().sortingOrder = 4;
        }
    }

    private GameObject effest6;         //特效
    private bool start_keepTime; // 达到一定停留时间后执行相应动作进行加分
    //玩家站在特殊的台板一定时间触发动作
    void AwardScore(string str) {
        if (str == "block9") {
            //照相
            SoundManager.GetInstance().PlaySound("Jump/JU_Photo");
            UIManager.instance.GetScore(5);
        } else if (str == "block10") {
            //音符消失
            SoundManager.GetInstance().PlaySound("Jump/JU_Music");
            UIManager.instance.GetScore(15);
            int num = Random.Range(1, 4);
            GameObject obj = CreatObj.GetInstance().GetObj("music"+num, "Jump", blockParent);
            obj.transform.position = transform.position;
            obj.transform.DOMoveY(obj.transform.position.y + 2, 1);
            // These two colour tweens run on the same material, so the 1 s fade to transparent
            // overlaps the 0.1 s one.
            obj.GetComponent<SpriteRenderer>().material.DOColor(new Color(0, 0, 0, 1), 0.1f);
            obj.GetComponent<SpriteRenderer>().material.DOColor(new Color(0, 0, 0, 0), 1);
        } else if (str == "block11") {
            SoundManager.GetInstance().PlaySound("Jump/JU_Shop");
            UIManager.instance.GetScore(10);
            if (lastBlock.GetComponent<Animator>() != null) {
                // Disabling then enabling the Animator restarts the platform's animation from its
                // default state.
                lastBlock.GetComponent<Animator>().enabled = false;         // 动画暂停
                lastBlock.GetComponent<Animator>().enabled = true;          // 动画重新播放
            }
        }
    }

    private float awardTime = 2.5f;
    private Vector2 target2Pos;
    //复活重玩
    public void Resurgence() {
        UIManager.instance.can_pause = true;
        anim.enabled = true;
        PlayerOperate.instance.HidePlayerEffest(1);
        UIManager.instance.CloseResultPanel();
        transform.position = lastBlock.transform.position;
        player_Pos = transform.localPosition;
        // Both set equal so the next arc computes from this spot.
        target_Pos = player_Pos;
        currentBlock.GetComponent<SpriteRenderer>().sortingOrder = 1;
        lastBlock.GetComponent<SpriteRenderer>().sortingOrder = 1;
        status = Stauts.success;
        if (direction > 0) {
            anim.SetBool("right", true);
            anim.SetBool("left", false);
        } else {
            anim.SetBool("right", false);
            anim.SetBool("left", true);
        }
    }
}
