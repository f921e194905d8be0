using System.Collections;
using UnityEngine;

/// <summary>
/// 引导界面: on the menu (Main) a hand on the start button starts the guide's race (mode 1, the
/// easiest difficulty, no stamina); in the race it shows the left or right move hint for a while.
/// </summary>
public class CMGuidePanel : UIBoxBase
{
    private GameObject mObjMain;
    private QQKPUIButton mBtnStart;
    private GameObject mObjLeft;
    private GameObject mObjRight;

    protected override void OnCreate()
    {
        mObjMain = transform.FindChild("Main").gameObject;
        mBtnStart = GetElement<QQKPUIButton>("Main/BtnStart");
        mBtnStart.OnBindEventClick(OnButtonClick);
        mObjLeft = transform.FindChild("Move/Left").gameObject;
        mObjRight = transform.FindChild("Move/Right").gameObject;
    }

    protected override void OnHide()
    {
        base.OnHide();
        StopAllCoroutines();
    }

    public void Main()
    {
        mObjMain.SetActive(true);
        mObjLeft.SetActive(false);
        mObjRight.SetActive(false);
    }

    public void DisplayMove(int dir)
    {
        Show();
        StopAllCoroutines();
        mObjMain.SetActive(false);
        mObjLeft.SetActive(dir == 1);
        mObjRight.SetActive(dir == 2);
        StartCoroutine(DealyHide());
    }

    private IEnumerator DealyHide()
    {
        yield return new WaitForSeconds(2f);
        Hide();
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnStart.gameObject)
        {
            RCPlayerData pd = RCPlayerData.Instance;
            pd.pCurSelectLevel++;
            pd.pCurUniqueLevelID = 1;
            MonoSingleton<ActivityOnlineCtl>.Instance.pLevelDiffculty = 0;
            pd.Save();
            Hide();
            SingletonNoMono<RCUILogic>.Instance.GetMainPanel().SimpleStart();
        }
    }
}
