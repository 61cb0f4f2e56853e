namespace MoveGraphLibrary
{
    /// <summary>
    /// Unsafe: a caught object follows the mouse anywhere; Safe: it is not moved while the mouse
    /// is outside the client area, so it cannot be dragged out of sight.
    /// </summary>
    public enum Clipping
    {
        Unsafe, Safe
    }
}
