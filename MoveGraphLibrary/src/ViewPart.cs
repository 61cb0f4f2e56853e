namespace MoveGraphLibrary
{
    /// <summary>
    /// Part of a tuning form's view that can be refreshed alone
    /// </summary>
    public enum ViewPart { Angles, Border }
}
