/// <summary>
/// A robot's action list, '|' separated "type:param" pairs.
/// </summary>
public class RobotAIData
{
    public string Action;
}
