/// <summary>
/// The DL menu's package offer page for shop ids 91–93 (its MoreGameBtn test buttons).
/// </summary>
public class FreePackagePanel : PackagePanelBase
{
}
