/// <summary>
/// What a package-offer page is opened with: the shop id of the offer.
/// </summary>
public class PackagePaymentInfo
{
    public int ShopID;
}
