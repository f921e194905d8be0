/// <summary>
/// The DL menu's package offer page for shop ids 101–104 (its MoreGameBtn test buttons).
/// </summary>
public class FreeTwoPackagePanel : PackagePanelBase
{
}
