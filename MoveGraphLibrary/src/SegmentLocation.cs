namespace MoveGraphLibrary
{
    /// <summary>
    /// Segments of a curve that are drawn: all of them, those with both ends inside the plotting
    /// area, or those with at least one end inside it.
    /// </summary>
    public enum SegmentLocation
    {
        Anywhere, Fully_Inside, Partly_Inside
    }
}
