/*
 * Tween play directions, with Reverse and Forward as -1 and +1.
 */
namespace UGUI.Tween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
        Stop = 2,
    }
}
