namespace MoveGraphLibrary
{
    /// <summary>
    /// What the text of a sector shows: its own text, the sector's value, its percent, or these
    /// together.
    /// </summary>
    public enum RoundPlotTextView
    {
        Text, Value, Percent, TextValue, TextPercent, ValuePercent, TextValuePercent
    }
}
