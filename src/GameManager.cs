/*
 * Runs one ladder round. CameraMove resets the counters and sets Playing, and from then on Update
 * places the next sliding cake one unit above the top whenever no cake is still moving. AddScore
 * updates the label and saves the best score. AddTenCake drops the moving cake and stacks ten
 * fixed cakes in a coroutine while m_building stops Update from spawning. ShowEffest turns an
 * effect on, and one shared timer hides both effects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The ladder (cake tower) game: its state, the score and the best score, the cake layers sliding in
/// one after another (a rocket over the 5th, 15th, ... layer), the combo label and the ten-layer and
/// new-record effects.
/// </summary>
public class GameManager : MonoBehaviour {

    public enum Status {
        Playing,
        Pause,
        Fail,
    }

    public static GameManager instance;

    /// <summary>
    /// The game starts paused, and only CameraMove sets it to Playing.
    /// </summary>
    public Status status = Status.Pause;
    //连击数 (大于1时显示)
    public int cb_num;
    //本局还没有显示过破纪录特效
    public bool maxEffest = true;
    public int max_Score;
    public int my_Score;

    //层级的父物体 和其中的起始地面
    public Transform cakeParent;
    public Transform startFloor;
    //分数 暂停按钮
    public Text scoreText;
    public Transform pauseBtn;
    //特效
    public Text comboText;
    public GameObject layerEffest;
    public GameObject recordEffest;

    //正在滑入的层级
    private CreatCake m_movingCake;
    //最上面一层的高度
    private float m_topY;
    //本局生成的层数
    private int m_layer;
    //火箭后的十层正在堆叠
    private bool m_building;

    void Awake() {
        instance = this;
        // PlayerPrefs.GetInt returns 0 for a key that was never set, so the first best score is 0.
        max_Score = PlayerPrefs.GetInt("MaxScore");
    }

    void Start() {
        Ladder_UI.instance.m_maxScoreText.text = max_Score.ToString();
    }

    void Update() {
        comboText.gameObject.SetActive(cb_num > 1);
        // && binds tighter than ||, so spawning waits only while a cake exists and still has
        // can_move set, and a null cake counts as stopped.
        if (status != Status.Playing || m_building || m_movingCake != null && m_movingCake.can_move) {
            return;
        }
        //上一层停下后 下一层从随机的一边滑入
        m_layer++;
        m_topY += 1;
        m_movingCake = GetObj("cake", m_topY).GetComponent<CreatCake>();
        // Integer Random.Range excludes the maximum, so this is 0 or 1, giving direction +1 or -1
        // with even odds.
        m_movingCake.direction = Random.Range(0, 2) == 0 ? 1 : -1;
        m_movingCake.can_move = true;
        m_movingCake.Init();
        // Layers 5, 15, 25 and so on leave 5 under %10, so a rocket is placed two units above
        // those layers.
        if (m_layer % 10 == 5) {
            GetObj("rocket", m_topY + 2);
        }
    }

    private GameObject GetObj(string _name, float _y) {
        GameObject obj = CreatObj.GetInstance().GetObj(_name, "Ladder", cakeParent);
        obj.transform.localPosition = new Vector3(0, _y, 0);
        return obj;
    }

    //开始一局
    public void CameraMove() {
        StopAllCoroutines();
        my_Score = 0;
        cb_num = 0;
        m_layer = 0;
        m_building = false;
        m_movingCake = null;
        m_topY = startFloor.localPosition.y;
        scoreText.text = "0";
        scoreText.transform.localScale = Vector3.one;
        pauseBtn.localScale = Vector3.one;
        status = Status.Playing;
    }

    public void AddScore(int _score) {
        my_Score += _score;
        scoreText.text = my_Score.ToString();
        if (my_Score > max_Score) {
            if (maxEffest) {
                maxEffest = false;
                ShowEffest(recordEffest);
            }
            max_Score = my_Score;
            // The best score is written as soon as it is beaten, not at the end of the round.
            PlayerPrefs.SetInt("MaxScore", max_Score);
        }
    }

    public void ShowComboEffest(int _num, Vector3 _pos) {
        cb_num = _num;
        comboText.text = "Combo x" + _num;
        comboText.transform.position = _pos + Vector3.up;
    }

    //每十层一个特效
    public void LayerTenEffest() {
        // A score of 20 shows the effect, and 0 never does.
        if (my_Score > 0 && my_Score % 10 == 0) {
            ShowEffest(layerEffest);
        }
    }

    //火箭: 在_y上面堆十层
    public void AddTenCake(float _y) {
        if (m_movingCake != null && m_movingCake.can_move) {
            // A cake that is still sliding is returned to the pool, while a stopped one stays in
            // the tower.
            CreatObj.GetInstance().RecycleObj(m_movingCake.gameObject);
        }
        m_movingCake = null;
        StartCoroutine(TenCake(_y));
    }

    IEnumerator TenCake(float _y) {
        m_building = true;
        for (int i = 1; i <= 10; i++) {
            m_topY = _y + i;
            // Each rocket layer is fixed and adds a point, 0.2 s apart. For _y = 7 the cakes land
            // at 8 to 17, and m_topY ends at 17, so the next sliding cake goes to 18.
            GetObj("cake", m_topY).GetComponent<CreatCake>().can_move = false;
            AddScore(1);
            yield return new WaitForSeconds(0.2f);
        }
        //等主角落下再滑入下一层
        yield return new WaitForSeconds(1.5f);
        m_building = false;
    }

    private void ShowEffest(GameObject _effest) {
        _effest.SetActive(true);
        CancelInvoke("HideEffest");
        // Restarting the timer keeps an effect shown again within a second visible until one
        // second after the latest call, and HideEffest turns both effects off.
        Invoke("HideEffest", 1f);
    }

    private void HideEffest() {
        layerEffest.SetActive(false);
        recordEffest.SetActive(false);
    }
}
