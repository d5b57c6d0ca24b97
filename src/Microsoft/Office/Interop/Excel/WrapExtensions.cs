/*
 * Wraps Excel interop ranges and worksheets in the reporting library's InteropRange and
 * InteropWorksheet, exposing them as IRange and IWorksheet.
 */
using System;
using Board.Reporting.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public static class WrapExtensions
    {
        public static IRange Wrap(this Range range)
        {
            return new Board.Reporting.Excel.Interop.InteropRange(range);
        }

        public static IWorksheet Wrap(this _Worksheet worksheet)
        {
            return new Board.Reporting.Excel.Interop.InteropWorksheet(worksheet);
        }
    }
}
