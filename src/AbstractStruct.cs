/// <summary>
/// Base of the plain data entries read from the data tables (e.g. LuckDrawStruct).
/// </summary>
public abstract class AbstractStruct
{
}
