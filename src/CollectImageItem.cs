/*
 * Adds a QQKPUIButton in Start and hands each click to the MainPanel given through SetMainPanel,
 * which reads this item's pNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectImageItem : MonoBehaviour {
    public int pNum { set; get; }

    private MainPanel m_mainPanel;

    // Use this for initialization
    void Start () {
        gameObject.AddComponent<QQKPUIButton>().OnBindEventClick(Click);

    }

    public void SetMainPanel(MainPanel _script)
    {
        m_mainPanel = _script;
    }

    private void Click(GameObject _obj)
    {
        m_mainPanel.ClickCollectItem(this);
    }

}
