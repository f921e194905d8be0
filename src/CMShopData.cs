using System.Collections.Generic;

/// <summary>
/// One shop item: what it gives, its price (props, or paid when spill is 1) and its art.
/// </summary>
public class CMShopData : ConfigDataT<CMShopData>
{
    public static readonly string fileName = "Data/XML/CMShopData";

    public int id { get; set; }
    public Dictionary<int, int> getItem { get; set; }
    public int spill { get; set; }
    public int costItem { get; set; }
    public int costValue { get; set; }
    public string costHintId { get; set; }
    public string artId { get; set; }
    public string pImgGameBuy { get; set; }
}
