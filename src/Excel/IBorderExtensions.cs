/*
 * Turns a numeric border width into one of the BorderWeight buckets.
 */
using System;

namespace Board.Reporting.Excel
{
    internal static class IBorderExtensions
    {
        /// <summary>
        /// Negative widths throw; exactly 0 (or NaN, since every comparison fails) gives None; 0.5
        /// gives Thin, 1.5 Medium, 2 Medium, 2.5 Thick.
        /// </summary>
        internal static BorderWeight ToEnum(this double value)
        {
            if (value < 0)
            {
                throw new ArgumentException("value");
            }

            if (value > 0 && value <= 1)
            {
                return BorderWeight.Thin;
            }

            if (value > 1 && value <= 2)
            {
                return BorderWeight.Medium;
            }

            if (value > 2)
            {
                return BorderWeight.Thick;
            }

            return BorderWeight.None;
        }
    }
}
