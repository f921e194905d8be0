/// <summary>
/// The DL menu's package offer page for shop ids 71–74 (its MoreGameBtn test buttons).
/// </summary>
public class GameFinishPackagePanel : PackagePanelBase
{
}
