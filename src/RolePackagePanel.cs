/// <summary>
/// The DL menu's package offer page for shop ids 52–54 and 61–68 (its MoreGameBtn test buttons).
/// </summary>
public class RolePackagePanel : PackagePanelBase
{
}
