/// <summary>
/// One robot action, parsed from "type:param".
/// </summary>
public class RobotAction
{
    public string Type, Parameter;
}
