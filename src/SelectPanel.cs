/*
 * Offers to continue or restart a picture. Init finds the child Image and the ContinueBtn,
 * RestartBtn and CloseBtn buttons, and binds all three buttons to Click. SetNum and SetImageData
 * must be called before the panel is used, so that Click has the number and the image. Any button
 * hides this panel. Continue or restart also hide MainPanel and BigTexturePanel and call Create2D
 * with the number, passing true only for restart.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Choice for a piece already started: go on with its saved progress or paint it again from the start.
/// </summary>
public class SelectPanel : YZDDUIBase
{
    private int m_iNum;
    private RawImage m_image;
    private GameObject m_continueBtnObj;
    private GameObject m_restartBtnObj;

    public override void Init()
    {
        base.Init();
        m_image = transform.Find("Image").GetComponent<RawImage>();
        m_continueBtnObj = transform.Find("ContinueBtn").gameObject;
        m_continueBtnObj.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
        m_restartBtnObj = transform.Find("RestartBtn").gameObject;
        m_restartBtnObj.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
        transform.Find("CloseBtn").gameObject.AddComponent<QQKPUIButton>().OnBindEventClick(Click);
    }

    public void SetNum(int _num)
    {
        m_iNum = _num;
    }

    public void SetImageData(Texture _tex)
    {
        m_image.texture = _tex;
    }

    private void Click(GameObject _obj)
    {
        Hide();
        if (_obj == m_continueBtnObj || _obj == m_restartBtnObj)
        {
            YZDDUIManage.Instance.GetPanel("MainPanel").Hide();
            YZDDUIManage.Instance.GetPanel("BigTexturePanel").Hide();
            PixelManage.Instance.Create2D(m_iNum, _obj == m_restartBtnObj);
        }
    }
}
