using System.Collections.Generic;

/// <summary>
/// Root of the robot JSON file: its rows, in the order they are saved.
/// </summary>
public class RobotAIManager
{
    public List<RobotAI> ManagerList = new List<RobotAI>();
}
