/*
 * Makes each grid cell clickable by adding a QQKPUIButton in Start, and hands every click with its
 * pNum to the panel given through SetBigTexturePanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigTextureItem : MonoBehaviour {

    public int pNum {get;set;}

    private BigTexturePanel m_bigTexturePanel;

    void Start () {
        gameObject.AddComponent<QQKPUIButton>().OnBindEventClick(Click);

    }

    public void SetBigTexturePanel(BigTexturePanel _script)
    {
        m_bigTexturePanel = _script;
    }

    private void Click(GameObject _obj)
    {
        m_bigTexturePanel.ClickItem(this);
    }
	
}
