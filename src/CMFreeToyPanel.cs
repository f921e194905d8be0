using UnityEngine;

/// <summary>
/// 免费玩具: offers a toy of the doll game (an ad toy or a timed award, the first day's offers
/// marked as such); taking it starts the doll game.
/// </summary>
public class CMFreeToyPanel : UIBoxBase
{
    private const string PATH = "Image/CM/CMFreeToyPanel/{0}";

    private QQKPUIButton mBtnClose;
    private QQKPUIButton mBtnGet;
    private UIImage mImgToy;
    private GameObject mObjAD;
    private GameObject mObjFirst;

    protected override void OnCreate()
    {
        mBtnClose = GetElement<QQKPUIButton>("Content/CloseContent/BtnClose");
        mBtnClose.OnBindEventClick(OnButtonClick);
        mBtnGet = GetElement<QQKPUIButton>("Content/BtnGet");
        mBtnGet.OnBindEventClick(OnButtonClick);
        mImgToy = GetElement<UIImage>("Content/ImgToy");
        mObjAD = transform.FindChild("Content/ImgAD").gameObject;
        mObjFirst = transform.FindChild("Content/ImgFirst").gameObject;
    }

    public void SetItem(int item, EToyType type, bool isFirst)
    {
        mImgToy.SetSprit(ObjectLoader.GetSpriteBySpriteHolder(string.Format(PATH, item)));
        mObjAD.SetActive(type == EToyType.ADType);
        mObjFirst.SetActive(isFirst);
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnClose.gameObject)
        {
            Hide();
        }
        else if (go == mBtnGet.gameObject)
        {
            Hide();
            SingletonNoMono<SystemCaller>.Instance.DollGameAct();
        }
    }
}
