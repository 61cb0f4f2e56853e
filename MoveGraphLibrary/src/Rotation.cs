namespace MoveGraphLibrary
{
    /// <summary>
    /// Direction in which the sectors of a round chart follow each other.
    /// </summary>
    public enum Rotation
    {
        Clockwise, Counterclockwise
    }
}
