/*
 * Fills the info area for the chosen level type. RefreshUI shows CMUISelectInfo for types other
 * than 3, and CMUIRank with an editor button for type 3. Both start buttons report through
 * OnStartEvent. They send the type with the selected stage, or type 3 with 0. DisplayDegreeEft
 * passes the rank-up effect on to CMUISelectInfo.
 */
using UnityEngine;
using UGUI;
using UnityEngine.UI;

/// <summary>
/// 级别信息
/// </summary>
public class CMUILevelInfo : UIElement
{
    private const string PATH = "Image/CM/CMLevelPanel/{0}";
    public delegate void VoidDelegate(int type , int id);
    public VoidDelegate OnStartEvent;
    private QQKPUIButton mBtnStartNormal;
    private QQKPUIButton mBtnStartRank;
    private QQKPUIButton mBtnEditor;
    private UIImage mImgBG;
    private int mId;

    private CMUISelectInfo mCMUISelectInfo;
    private CMUIRank mCMUIRank;

    protected override void OnCreate()
    {
        mBtnStartNormal = GetElement<QQKPUIButton>("CMUISelectInfo/BtnStartNormal");
        mBtnStartNormal.OnBindEventClick(ButtonClick);

        mBtnStartRank = GetElement<QQKPUIButton>("CMUIRank/BtnStartRank");
        mBtnStartRank.OnBindEventClick(ButtonClick);

        mBtnEditor = GetElement<QQKPUIButton>("BtnEditor");
        mBtnEditor.OnBindEventClick(ButtonClick);
        mImgBG = GetElement<UIImage>("BG");

        mCMUISelectInfo = GetElement<CMUISelectInfo>("CMUISelectInfo");
        mCMUIRank = GetElement<CMUIRank>("CMUIRank");
    }

    public void RefreshUI(int id, bool isHandMode)
    {
        // Repeated calls with the current id do nothing. mId starts at 0, so the first call with a
        // nonzero id always refreshes.
        if (mId == id) return;

        mId = id;

        mBtnEditor.Hide();
        // isHandMode is passed on to CMUISelectInfo. For type 3 it only decides whether CMUIRank
        // plays its appear effect.
        if (mId != 3)
        {
            if (mCMUISelectInfo != null)
            {
                mCMUISelectInfo.Show();
                mCMUISelectInfo.RefreshUI(mId, isHandMode);
            }

            if (mCMUIRank != null)
            {
                mCMUIRank.Hide();
            }
        }
        else
        {
            mBtnEditor.Show();
            if (mCMUIRank != null)
            {
                mCMUIRank.Show();
                if(isHandMode)
                {
                    mCMUIRank.DisplayAppear();
                }
            }

            if (mCMUISelectInfo != null)
            {
                mCMUISelectInfo.Hide();
            }
        }
    }

    private void ButtonClick(GameObject go)
    {
        // Both start buttons share this branch and choose the event by mId, not by which button
        // was pressed. Types other than 3 send the selection from CMUISelectInfo, and type 3 sends
        // 0.
        if (go == mBtnStartNormal.gameObject || go == mBtnStartRank.gameObject)
        {
            if (mId != 3)
            {
                if(mCMUISelectInfo == null)
                {
                    return;
                }

                if (OnStartEvent != null)
                {
                    OnStartEvent(mId, mCMUISelectInfo.pSelectId);
                }
            }
            else
            {
                if (OnStartEvent != null)
                {
                    OnStartEvent(mId , 0);
                }
            }
        }
        else if (go == mBtnEditor.gameObject)
        {
            if(mCMUIRank != null)
            {
                mCMUIRank.DisplayRankEditorPanel();
            }
        }
    }

    /// <summary>
    /// 显示层级特效
    /// </summary>
    /// <param name="degree"></param>
    public void DisplayDegreeEft(int degree)
    {
        if (mCMUISelectInfo != null)
        {
            mCMUISelectInfo.DisplayDegreeEft(degree);
        }
    }
}
