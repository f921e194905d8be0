/// <summary>
/// Adds nothing to PointBase.
/// </summary>
public class PointLineBase : PointBase
{

  
}
