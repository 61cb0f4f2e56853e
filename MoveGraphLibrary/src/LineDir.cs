namespace MoveGraphLibrary
{
    /// <summary>
    /// Direction of a line: horizontal or vertical.
    /// </summary>
    public enum LineDir
    {
        Hor, Ver,
        Horizontal = Hor
    }
}
