namespace MoveGraphLibrary
{
    /// <summary>
    /// View of a colour as a string (Auxi_Convert.ClrToStr): the R, G, B values one to a row,
    /// bare or after their letters.
    /// </summary>
    public enum ColorStr
    {
        IN_ROWS, IN_ROWS_WITH_LETTERS
    }
}
