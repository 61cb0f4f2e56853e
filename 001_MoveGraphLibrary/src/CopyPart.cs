namespace MoveGraphLibrary
{
    /// <summary>
    /// Part of the form that an object copies to the clipboard.
    /// </summary>
    public enum CopyPart
    {
        FullClientRect, FullPlotArea, VisiblePlotArea, OnlyPieChartCircle
    }
}
