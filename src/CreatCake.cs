using UnityEngine;

/// <summary>
/// One cake layer of the ladder game: slides in from the side in its direction and stops under the
/// tower; Init puts it back at its starting side.
/// </summary>
public class CreatCake : MonoBehaviour {

    //滑动方向: 1 从左往右, -1 从右往左
    public float direction = 1;
    //是否还在滑动
    public bool can_move;

    private float m_speed = 4f;
    private float m_startX = 6f;

    public void Init() {
        transform.localPosition = new Vector3(-direction * m_startX, transform.localPosition.y, 0);
    }

    void Update() {
        if (!can_move || GameManager.instance.status != GameManager.Status.Playing) {
            return;
        }
        Vector3 pos = transform.localPosition;
        pos.x += direction * m_speed * Time.deltaTime;
        //滑到塔的正下方就停下
        if (pos.x * direction >= 0) {
            pos.x = 0;
            can_move = false;
        }
        transform.localPosition = pos;
    }
}
