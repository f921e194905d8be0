// Stand-in for DOTween (not available on this machine): the plug-in option types the tweens carry.
using System;

namespace DG.Tweening.Plugins.Core
{
    public interface IPlugOptions { void Reset(); }
}

namespace DG.Tweening.Plugins.Options
{
    using DG.Tweening.Plugins.Core;

    public struct VectorOptions : IPlugOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;
        public void Reset() { axisConstraint = AxisConstraint.None; snapping = false; }
    }
    public struct QuaternionOptions : IPlugOptions
    {
        public RotateMode rotateMode;
        public AxisConstraint axisConstraint;
        public void Reset() { rotateMode = RotateMode.Fast; axisConstraint = AxisConstraint.None; }
    }
    public struct ColorOptions : IPlugOptions
    {
        public bool alphaOnly;
        public void Reset() { alphaOnly = false; }
    }
}

namespace DG.Tweening
{
    [Flags]
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
}
