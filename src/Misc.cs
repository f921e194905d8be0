/// <summary>
/// Small math helpers of the older framework.
/// </summary>
public static class Misc
{
    public static float Abs(float value)
    {
        return value < 0f ? -value : value;
    }
}
