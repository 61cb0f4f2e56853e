namespace MoveGraphLibrary
{
    /// <summary>
    /// Side of a rectangle: north, east, south, west. WN is the west or north side of a line
    /// (above a horizontal line, left of a vertical one). Left and Prepended put a comment before
    /// its control, which is the west side.
    /// </summary>
    public enum Side
    {
        N, E, S, W, WN,
        Left = W,
        Prepended = W
    }

    /// <summary>
    /// Alignment of a comment along the side of its control.
    /// </summary>
    public enum SideAlignment
    {
        Left, Center, Right
    }
}
