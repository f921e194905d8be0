/// <summary>
/// The DL pages' shared overlay: the player's gold, diamonds and energy.
/// </summary>
public class CommonPanel : UIBoxBase
{
    private UIText mTxtGold;
    private UIText mTxtDiamond;
    private UIText mTxtEnergy;

    protected override void OnCreate()
    {
        base.OnCreate();
        // The labels are looked up once, and OnShow fills them, so they show the player data as it
        // was when the panel was last shown.
        mTxtGold = GetElement<UIText>("GoldTxt");
        mTxtDiamond = GetElement<UIText>("DiamondTxt");
        mTxtEnergy = GetElement<UIText>("EnergyTxt");
    }

    protected override void OnShow()
    {
        base.OnShow();
        DLPlayerData pd = DataCenter.Instance.PlayerData;
        // The enum member is cast to an int index into DLPropDataInfo, so the enum order must
        // match that array's layout.
        mTxtGold.SetText(pd.DLPropDataInfo[(int)EnumDataDef.DLPropDataName.owngold]);
        mTxtDiamond.SetText(pd.DLPropDataInfo[(int)EnumDataDef.DLPropDataName.owndiamond]);
        mTxtEnergy.SetText(pd.DLPropDataInfo[(int)EnumDataDef.DLPropDataName.ownenergy]);
    }
}
