/*
 * Exposes the player's look through a static instance set in Awake. ChangePlayerAction swaps the
 * SpriteRenderer's sprite by pose name, and ShowPlayerEffest and HidePlayerEffest switch child
 * effect objects by number. Start finds the effects as children named jump_effect1 to
 * jump_effect5, so the effect methods need Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayerOperate:MonoBehaviour {

    /// <summary>
    /// Whichever instance runs Awake last is the one every caller reaches.
    /// </summary>
    public static PlayerOperate instance;

    private GameObject effest1;
    private GameObject effest2;
    private GameObject effest3;
    private GameObject effest4;
    private GameObject effest5;
    private GameObject effest6;

    public Sprite r_idle;
    public Sprite r_jump;
    public Sprite r_drop;
    public Sprite r_buffer;
    public Sprite r_rush; 
    public Sprite l_idel;
    public Sprite l_jump;
    public Sprite l_drop;
    public Sprite l_buffer;
    public Sprite l_rush;

    private SpriteRenderer m_sprite;
    static Dictionary<string, int> ht;

    void Awake() {
        instance = this;
    }
    void Start() {
        m_sprite = gameObject.GetComponent<SpriteRenderer>();
        effest1 = transform.Find("jump_effect1").gameObject;
        effest2 = transform.Find("jump_effect2").gameObject;
        effest3 = transform.Find("jump_effect3").gameObject;
        effest4 = transform.Find("jump_effect4").gameObject;
        effest5 = transform.Find("jump_effect5").gameObject;
        // Puts effect 2's trail at sorting order 2.
        effest2.GetComponent<TrailRenderer>().sortingOrder = 2;
    }
    /// <summary>
    /// 改变动画
    /// </summary>
    /// <param name="str"></param>
    public void ChangePlayerAction(string str) {  
        // Keys are the strings callers pass, spelled "idel" on both sides; the "r_idel" key sets
        // the r_idle field, and an unknown name leaves the current sprite.
        switch (str) {
            case "r_idel":
                m_sprite.sprite = r_idle;
                break;
            case "r_jump":
                m_sprite.sprite = r_jump;
                break;
            case "r_drop":
                m_sprite.sprite = r_drop;
                break;
            case "r_buffer":
                m_sprite.sprite = r_buffer;
                break;
            case "r_rush":
                m_sprite.sprite = r_rush;
                break;
            case "l_idel":
                m_sprite.sprite = l_idel;
                break;
            case "l_jump":
                m_sprite.sprite = l_jump;
                break;
            case "l_drop":
                m_sprite.sprite = l_drop;
                break;
            case "l_buffer":
                m_sprite.sprite = l_buffer;
                break;
            case "l_rush":
                m_sprite.sprite = l_rush;
                break;
        }
    }
    /// <summary>
    /// 玩家身上特效的显示与隐藏
    /// </summary>
    /// <param name="_num"></param>
    public void ShowPlayerEffest(int _num) {
        // Effects 3 to 5 are switched off then on so they restart even while showing; 1 and 2 are
        // only enabled, and numbers outside 1 to 5 do nothing.
        if (_num == 1) {
            effest1.SetActive(true);
        } else if (_num == 2) {
            effest2.SetActive(true);
        } else if (_num == 3) {
            effest3.SetActive(false);
            effest3.SetActive(true);
        } else if (_num == 4) {
            effest4.SetActive(false);
            effest4.SetActive(true);
        } else if (_num == 5) {
            effest5.SetActive(false);
            effest5.SetActive(true);
        }
    }
    public void HidePlayerEffest(int _num) {
        // Number 2 has no case here, so this method never hides effect 2.
        if (_num == 1) {
            effest1.SetActive(false);
        } else if (_num == 3) {
            effest3.SetActive(false);
        } else if (_num == 4) {
            effest4.SetActive(false);
        } else if (_num == 5) {
            effest5.SetActive(false);
        }
    }
    //播放台板上的动画
    public void OpenAnimation(GameObject obj) {
        // Toggling the Animation component off and on restarts its playback on the given block.
        obj.GetComponent<Animation>().enabled = false;
        obj.GetComponent<Animation>().enabled = true;
    }
}
