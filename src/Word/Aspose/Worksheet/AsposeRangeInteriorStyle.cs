/*
 * Sets the shading of every cell in a range: setting Color writes each cell's background pattern
 * colour, and reading it throws because the class keeps no value.
 */
using Board.Reporting.Excel;
using System;
using System.Drawing;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeRangeInteriorStyle : IStyle
    {
        private readonly AsposeRange _range;

        public Color Color
        {
            get { throw new NotImplementedException(); }
                set
                {
                    _range.ApplyActionOnCells((row, column, cell) =>
                    {
                        cell.CellFormat.Shading.BackgroundPatternColor = value;
                    });
                }
        }

        public AsposeRangeInteriorStyle(AsposeRange range)
        {
            _range = range;
        }
    }
}
