namespace MoveGraphLibrary
{
    /// <summary>
    /// Point of a text that is placed at the given point and around which the text turns: the
    /// corners and the middles of the sides of the text rectangle, clockwise from the top left
    /// corner (as the nodes of a resizable rectangle), then its centre.
    /// </summary>
    public enum TextBasis
    {
        NW, N, NE, E, SE, S, SW, W, Center
    }
}
