/*
 * Drives the player of a jump-and-land stacking game. A click while grounded applies an upward
 * force with gravity on, and collisions decide what happens next. On a Ground layer the player
 * either dies, when m_die is still set because the jump never rose more than one unit above
 * takeoff, or is snapped onto the layer, scored, combo-counted and followed by the camera. A
 * Rocket contact tweens the player and camera upward, then restores gravity and later lets the
 * camera follow again. Death schedules the Ladder_UI fail panel and keeps the fatal layer so that
 * Resurgence can re-init it after teleporting back.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using UnityEngine.EventSystems;

public class Ladder_Player:MonoBehaviour {
    //动画
    private Animator anim;
    //跳的图片
    public Sprite p_Jump;
    //站立的图片
    public Sprite p_idle;
    //存放上一块Cake的Y值
    private float nowCakeYPos;
    //记录我们起跳时的Y位置
    private float startJumpYPos;
    //存放物体组件
    private Rigidbody2D rigid2D;
    //火箭效果
    private GameObject rocketEffest = null;
    //火箭信号是否亮
    private bool b_rocket = false;
    //当前的连击数
    private int combo_Num = 0;
    //换衣服动画类型 
    public RuntimeAnimatorController controoler;
    //存储 最后一个cake
    private GameObject lastcake;

    //跳的力度
    private int jump_Force = 800;
    //是否可以起跳 
    private bool can_Jump = true;
    //是否可以移动相机
    private bool can_move = true;
    //蛋糕的高度
    private int cakeHeight = 55;
    //是否是死亡 
    private bool m_die = true;

    //存储相机 
    public Transform m_Camera;
    private List<Tweener> tweenerArray = new List<Tweener>();
    //记录
    private Vector2 lastPos = Vector2.zero;
    //保存之前的位置
    private Vector3 resurgencePos;

    // Use this for initialization
    void Start() {
        //获取动画组件
        anim = GetComponent<Animator>();
        //获取2dRigidbody组件
        rigid2D = GetComponent<Rigidbody2D>();
        //获取火箭效果
        rocketEffest = gameObject.transform.GetChild(1).gameObject;
    }

    // Update is called once per frame
    void Update() {
        //判断游戏状态
        if (GameManager.instance.status != GameManager.Status.Playing)
        {
            // Because of this return, clicks are ignored while paused or failed, and the rise
            // check in PlayerJumpClick also stops running.
            return;
        }
        //点击屏幕
        PlayerJumpClick();
    }

    //初始化
    public void Init(bool _start) {
        //显示存储碰撞区域
        transform.GetChild(0).gameObject.SetActive(true);
        //将物体的速度变为0
        rigid2D.velocity = Vector3.zero;
        //将玩家的坐标重置 
        transform.localPosition = new Vector3(0, -5f, 80);
        //镜头缩小
        m_Camera.gameObject.GetComponent<Camera>().orthographicSize = 6;
        //相机归为
        m_Camera.transform.localPosition = Vector3.zero;
        //让主角一出现就动起来
        if (_start) {
            // Init(true) from AgainButton restarts the camera at once, while Init(false) from
            // showMainPanel leaves that to StartButton.
            GameManager.instance.CameraMove();
        }
        //让角色上跳的图片消失
        anim.SetBool("Jump", false);
        //换上站立的图片
        GetComponent<SpriteRenderer>().sprite = p_idle;
        //显示动画
        anim.enabled = true;
        //打开是否跳跃
        can_Jump = true;
        //连击数重置
        combo_Num = 0;
    }

    //---------------------------------Start 监听玩家是否点击屏幕 玩家跳跃处-----------------------------------
    //玩家点击屏幕 控制玩家是否跳跃
    private void PlayerJumpClick() {
        //点击屏幕
        if (can_Jump && Input.GetMouseButtonDown(0)) {
            //如果点击到UI就不跳
            if (!EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
            {
                //人物跳起来
                anim.SetBool("Jump", true);
                //播放跳跃声
                SoundManager.GetInstance().PlaySound("Ladder/JU_Voice_3");
                //开启是否受到重力影响
                rigid2D.gravityScale = 5;
                //关闭可以跳的标识
                can_Jump = false;
                //保存起跳时的Y值
                startJumpYPos = transform.localPosition.y;
                //给玩家向上飞的力
                rigid2D.AddForce(Vector2.up * jump_Force);
            }
        }
        //在跳跃过程中
        if (!can_Jump && m_die) {
            //如果落掉的起跳的位置+1 小于 角色现在的位置 那么就跳过死亡检测
            if (startJumpYPos + 1 < transform.localPosition.y) {
                // Clearing m_die marks this jump as a real climb, so the next Ground contact
                // counts as a landing and not a death. For example, a takeoff at y = -5 clears it
                // once y passes -4.
                m_die = false;
            }
        }
    }
    //---------------------------------End  监听玩家是否点击屏幕 玩家跳跃处-----------------------------------
    //---------------------------------死亡---------------------------------
    private bool DieDirection(Collision2D other) {
        // m_die is still true only when the player has not yet risen one unit in this jump, as on
        // a head-on hit against a layer's side.
        if (m_die)
        {
            //检查层级是不是最初始的层级
            if (other.gameObject.GetComponent<CreatCake>() == null) {
                // Only objects carrying CreatCake can kill, and m_die stays set on this path.
                return false;
            }
            // Gravity is turned back on so the knock-back force below produces an arc and the body
            // falls off screen.
            SoundManager.GetInstance().PlaySound("Ladder/JU_Die");
            rigid2D.gravityScale = 5;
            //出发动画
            anim.enabled = true;
            //游戏状态变为失败
            GameManager.instance.status = GameManager.Status.Fail;
            //判断层级的方向
            if (other.gameObject.GetComponent<CreatCake>().direction > 0)
            {
                //做右边死亡的动画
                anim.SetBool("Right", true);
                // A layer whose direction is positive throws the player right and up with equal
                // 400-unit components, which is a 45-degree launch.
                rigid2D.AddForce(Vector2.right * 400 + Vector2.up * 400);
            }
            else
            {
                //做左边死亡的动画
                anim.SetBool("Left", true);
                rigid2D.AddForce(-Vector2.right * 400 + Vector2.up * 400);
            }
            //保存挂掉的层
            lastcake = other.gameObject;
            //两秒钟之后出发面板
            Invoke("showAgainPanel", 2f);
            // Returning true makes OnCollisionEnter2D skip the landing, so can_Jump stays false
            // until Init or Resurgence resets it.
            return true;
        }
        else {
            // The flag is re-armed after a valid landing, so the next jump must again rise one
            // unit before it is safe.
            m_die = true;
            return false;
        }
    }
    //显示再玩一次按钮
    private void showAgainPanel() {
        // This runs through Invoke two seconds after death, which gives the knock-back animation
        // time to play.
        Ladder_UI.instance.showAgainPanel();
        //取消存储碰撞区域的显示
        transform.GetChild(0).gameObject.SetActive(false);
        //关闭死亡 
        anim.SetBool("Right",false);
        // Clearing both direction flags lets a later Resurgence or Init start from the normal
        // animator state.
        anim.SetBool("Left",false);
    }
    //---------------------------------死亡---------------------------------

    //碰撞检测越过可越过的墙
    private void OnCollisionEnter2D(Collision2D other) {

        // A Table contact restores jumping and re-arms m_die, but it does not score, stop the body
        // or snap the position.
        if (other.gameObject.tag == "Table") {
            //关闭跳跃状态
            anim.SetBool("Jump", false);
            //开启Animator状态
            anim.enabled = true;
            //设置m_die
            m_die = true;
            //可以接着越 碰撞检测墙
            can_Jump = true;
        }
        //判断碰撞物体是否是层级
        if (other.gameObject.tag == "Ground")
        {
            //切换状态 退出跳的动画
            anim.SetBool("Jump", false);
            //检查层级是不是最初始的层级
            if (DieDirection(other)) {
                // On death the GameManager combo counter is zeroed, and the return skips all of
                // the landing settlement below.
                GameManager.instance.cb_num = 0;
                return;
            }
            // From here on this is a successful landing: the body is frozen with zero velocity and
            // zero gravity, so it stays on the layer until the next click.
            SoundManager.GetInstance().PlaySound("Ladder/LA_On");
            //主角停止移动
            rigid2D.velocity = Vector3.zero;
            //主角不受重力影响
            rigid2D.gravityScale = 0;
            //如果是触碰时触碰到火箭
            if (b_rocket)
            {
                // The first landing after a rocket flight gives no score and no combo, and it
                // clears b_rocket so that normal scoring resumes on the next layer.
                GameManager.instance.cb_num = 0;
                b_rocket = false;
            }
            else
            {
                //如果落到层级上
                CreatCake cc = other.gameObject.GetComponent<CreatCake>();
                //判断cc是否为空
                if (cc == null) { anim.enabled = true; can_Jump = true; return; }
                //判断层级是否需要左右移动
                if (cc.can_move)
                {
                    //清空只有跳到固定层级的状态
                    GameManager.instance.cb_num = 0;
                    //清空连击数
                    combo_Num = 0;
                }
                //如果落到的层级不需要左右移动
                if (!cc.can_move)
                {
                    //连击数 + 1
                    combo_Num++;
                    //显示Combo的效果动画
                    GameManager.instance.ShowComboEffest(combo_Num, other.transform.position);
                }
                //调用 增加分数的方法
                GameManager.instance.AddScore(1);
            }
            //开启Animator状态
            anim.enabled = true;
            //可以接着越 碰撞检测墙
            can_Jump = true;

            // can_move is false during a rocket flight and its camera return, so landings in that
            // window do not tween the camera.
            if (can_move) {
                // Worked example: with the camera at y 10 and the player landing at y 9, 9 > 8, so
                // the camera tweens to 9 + 0 + 2 = 11.
                FollowCamera();
            }
            //判断保存当前的Cake到达第几层节点 生成特效
            GameManager.instance.LayerTenEffest();
            //保存层级物体的Y轴
            nowCakeYPos = other.transform.localPosition.y;
            // The player is snapped 0.3 above the layer at z 80, and the same position is kept in
            // resurgencePos. Resurgence teleports back to it, so a revive lands on the last layer the
            // player stood on.
            resurgencePos.x = transform.position.x;
            resurgencePos.y = other.transform.localPosition.y + 0.3f;
            resurgencePos.z = 80;
            transform.position = resurgencePos;
        }
        //判断碰撞到的对象是否是火箭
        if (other.gameObject.tag == "Rocket")
        {
            // The effect object is turned off and on again so that its animation restarts even
            // when it is already active.
            SoundManager.GetInstance().PlaySound("Ladder/LA_Fly");
            //关跳跃
            anim.SetBool("Jump", false);
            //重新点一下变为不可见 发动火箭效果
            rocketEffest.SetActive(false);
            //让火箭效果显示出来
            rocketEffest.SetActive(true);
            //开启火箭状态
            b_rocket = true;
            //将碰撞到的火箭回收
            CreatObj.GetInstance().RecycleObj(other.gameObject);
            //游戏不在进行中就不再继续
            if (GameManager.instance.status != GameManager.Status.Playing) {
                // If the game is not Playing, the rocket is still consumed and b_rocket is still
                // set, but no flight starts.
                return;
            }
            //主角也因为重力影响而停止运动效果
            rigid2D.gravityScale = 0;
            //主角上升
            transform.DOMoveY(transform.localPosition.y + 15f, 2.5f).OnComplete(giveForce);
            //相机向上移动
            m_Camera.DOLocalMoveY(m_Camera.localPosition.y + cakeHeight * 14, 2.5f).OnComplete(CmaeraDown);
            //保存此时的
            can_move = false;
            //调用AddTenCake，保存当前位置
            GameManager.instance.AddTenCake(nowCakeYPos);
            //飞的时候的声音
            SoundManager.GetInstance().PlaySound("Ladder/JU_Vioce_2");
            SoundManager.GetInstance().PlaySound("Ladder/LA_Fly");
            //记录动画结束之后回归的位置
            lastPos = Vector2.zero;
        }
    }
    //给主角一个向下的力
    private void giveForce() {
        // Gravity comes back only after the 2.5-second rise tween ends, so the player then falls
        // onto the layers below.
        rigid2D.gravityScale = 5;
    }
    //相机下降
    private void CmaeraDown() {
        //相机下降
        m_Camera.DOLocalMoveY(m_Camera.localPosition.y - cakeHeight * 2.5f, 1f).OnComplete(CanMove);
    }
    /// <summary>
    /// Called after the camera climbs 55 × 14 = 770 and drops 55 × 2.5 = 137.5 (a net 632.5), so
    /// landings can move the camera again.
    /// </summary>
    private void CanMove() {
        can_move = true;
    }




    //----------------------------------复活---------------------------------
    public void Resurgence() {
        //显示存储碰撞去区域
        transform.GetChild(0).gameObject.SetActive(true);
        //让角色上跳的图片消失
        anim.SetBool("Jump", false);
        //换上站立的图片
        GetComponent<SpriteRenderer>().sprite = p_idle;
        //显示动画
        anim.enabled = true;
        //打开是否跳跃
        can_Jump = true;
        //连击数重置
        combo_Num = 0;
        //重新放置到之前的地方
        transform.position = resurgencePos;
        //将物体的速度变为0
        rigid2D.velocity = Vector3.zero;
        //主角不受重力影响
        rigid2D.gravityScale = 0;
        //游戏状态变为可进行
        GameManager.instance.status = GameManager.Status.Playing;
        //使最后一层物体变为可以移动
        lastcake.gameObject.GetComponent<CreatCake>().can_move = true;
        //重新初始化最后一层物体
        lastcake.gameObject.GetComponent<CreatCake>().Init();
    }
    //----------------------------------方法-游戏场景------------------------------
    //相机跟随角色
    private void FollowCamera() {
        //判断角色坐标是否超出相机可视范围
        if (transform.position.y > m_Camera.transform.position.y - 2) {
            //相机向上移动
            m_Camera.DOMoveY(transform.position.y + lastPos.y + 2, 0.5f);
        }
    }
}
