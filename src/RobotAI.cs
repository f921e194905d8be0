/// <summary>
/// Row of the robot table as stored in its JSON file: the key and its data.
/// </summary>
public class RobotAI
{
    public string ID;
    public RobotAIData Data = new RobotAIData();
}
