using System;

namespace MoveGraphLibrary
{
    /// <summary>
    /// How a scale places its grid: ByStep uses the grid step in values, ByMinLines the step that
    /// gives at least the minimal number of lines.
    /// </summary>
    public enum GridOrigin
    {
        ByStep, ByMinLines
    }

    /// <summary>
    /// Kind of scale shown by a ScaleSketch: a numeric scale has a tick at its value, a text scale
    /// ticks at both ends of the segment with the text between them.
    /// </summary>
    public enum ScaleSketchOrigin
    {
        NumScale, TextScale,
        MinimalCoord = NumScale
    }

    /// <summary>
    /// Parameters that the tuning dialogs must not change (a bit set).
    /// </summary>
    [Flags]
    public enum Immutable
    {
        None = 0,
        ValueLT = 1,
        ValueRB = 2,
        ValuesSwap = 4,
        Comments = 8
    }
}
