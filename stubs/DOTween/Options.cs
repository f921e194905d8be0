// Stand-in for DOTween (not available on this machine): the plug-in option types the tweens carry.
using System;

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
        public AxisConstraint axisConstraint;
    }
    public struct ColorOptions { }
}

namespace DG.Tweening
{
    [Flags]
    public enum AxisConstraint { None = 0, Y = 4 }
}
