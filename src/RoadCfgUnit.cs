/// <summary>
/// Plain data holder for a road entry's id, change-skin value, name and resource path, each exposed
/// through a p-prefixed property.
/// </summary>
public class RoadCfgUnit
{
    protected int id;
    protected string changeSkin;
    protected string name;
    protected string resPath;

    public int pId
    {
        get { return id; }
        set { id = value; }
    }

    public string pChangeSkin
    {
        get { return changeSkin; }
        set { changeSkin = value; }
    }

    public string pName
    {
        get { return name; }
        set { name = value; }
    }

    public string pResPath
    {
        get { return resPath; }
        set { resPath = value; }
    }
}
