/// <summary>
/// A config collector CfgCollectorManager registers; nothing reads its rows, so it loads no table.
/// </summary>
public class BossLogicEnterCfgReader : CfgCollector
{
}
