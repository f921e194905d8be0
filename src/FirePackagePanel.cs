/// <summary>
/// The DL menu's package offer page for shop ids 81–85 (its MoreGameBtn test buttons).
/// </summary>
public class FirePackagePanel : PackagePanelBase
{
}
