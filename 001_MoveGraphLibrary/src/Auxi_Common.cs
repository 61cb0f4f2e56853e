using System;
using System.Threading;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Common helpers of the library
    /// </summary>
    public static class Auxi_Common
    {
        static long idLast = DateTime.Now.Ticks;

        /// <summary>
        /// New identification number, different from all the numbers given before
        /// </summary>
        public static long UniqueID
        {
            get { return Interlocked.Increment(ref idLast); }
        }
    }
}
