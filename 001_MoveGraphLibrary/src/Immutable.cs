using System;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Parameters of an object that its tuning dialog must not change (flags).
    /// </summary>
    [Flags]
    public enum Immutable
    {
        None = 0,
        Comments = 1
    }
}
