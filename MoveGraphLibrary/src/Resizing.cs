namespace MoveGraphLibrary
{
    /// <summary>
    /// Allowed resizing of an object: none, north-south, west-east, or any direction.
    /// </summary>
    public enum Resizing
    {
        None, NS, WE, Any
    }
}
