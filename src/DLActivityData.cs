/// <summary>
/// One online activity of the DL menu (ids as EnumDataDef.DLActivityPage): its explanation text.
/// </summary>
public class DLActivityData : ConfigDataT<DLActivityData>
{
    //目录.../Resources/Data/XML/
    public static readonly string fileName;
    static DLActivityData()
    {
        fileName = "Data/XML/DLActivityData";
    }

    /// <summary>
    /// 活动id
    /// </summary>
    public int id { get; set; }

    /// <summary>
    /// 活动说明
    /// </summary>
    public string explanation { get; set; }
}
