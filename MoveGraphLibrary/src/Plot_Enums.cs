namespace MoveGraphLibrary
{
    /// <summary>
    /// Part of a plot copied to the clipboard.
    /// </summary>
    public enum CopyPart
    {
        VisiblePlotArea, FullPlotArea, FullClientRect, OnlyPieChartCircle
    }

    /// <summary>
    /// Place of a value in the rectangle of a colour map: in the corner or in the middle of a cell.
    /// </summary>
    public enum RectValuePlace
    {
        InCorner, InMiddle
    }

    /// <summary>
    /// How a function chooses its scale: Default takes the grid controller, Order the scale by
    /// its number; String is never stored.
    /// </summary>
    public enum ScaleDeclaration
    {
        Default, Order, String
    }

    /// <summary>
    /// A line of a plot: line only, markers only, or both.
    /// </summary>
    public enum MarkedLineType
    {
        PureLine, LinePlusMarkers, Markers
    }
}
