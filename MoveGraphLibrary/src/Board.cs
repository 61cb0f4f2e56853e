namespace MoveGraphLibrary
{
    /// <summary>
    /// Background of a plot's main area: transparent (nothing is filled) or opaque (filled with
    /// its back colour); the order is that of the list in Form_MSPlotParams.
    /// </summary>
    public enum Board
    {
        Transparent, Opaque
    }
}
