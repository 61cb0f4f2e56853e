namespace MoveGraphLibrary
{
    /// <summary>
    /// Behaviour of a cover node: a moveable node is caught and moved, a frozen one is not moved
    /// (the mover catches it only when asked to), a transparent one is not seen by the mover.
    /// </summary>
    public enum Behaviour
    {
        Moveable, Frozen, Transparent
    }
}
