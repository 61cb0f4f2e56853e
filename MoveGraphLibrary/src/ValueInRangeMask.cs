namespace MoveGraphLibrary
{
    /// <summary>
    /// Which ends belong to the range in Auxi_Common.ValueInRange: both, or only the first one.
    /// </summary>
    public enum ValueInRangeMask
    {
        INCLUDE_BOTH, EXCLUDE_SECOND
    }
}
