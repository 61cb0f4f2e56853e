namespace MoveGraphLibrary
{
    /// <summary>
    /// Shape of a marker drawn at a point of a line (Auxi_Drawing.DrawMarker).
    /// </summary>
    public enum MarkerType
    {
        Circle, Square, Diamond, TriangleUp, TriangleDown, Cross, Plus, Asterisk,
        FilledCircle, FilledSquare, FilledDiamond, FilledTriangleUp, FilledTriangleDown
    }
}
