/*
 * Sets borders on Word table cells through the Excel-style border interface. Each setter runs over
 * every cell of the range and changes the Aspose border on each side the object was built with.
 * The getters throw, so values can only be written. LineStyle and Weight both set the Word line
 * style, so the one set last wins.
 */
using System;
using System.Drawing;
using Board.Reporting.Excel;
using Aspose.Words.Tables;
using Border = Aspose.Words.Border;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeBorder : IBorder
    {
        protected readonly AsposeRange Range;
        private readonly global::Aspose.Words.BorderType[] _indexes;

        public Color Color
        {
            get { throw new NotImplementedException(); }
            set { Apply(border => border.Color = value); }
        }

        public BorderStyle LineStyle
        {
            get { throw new NotImplementedException(); }
            set { Apply(border => border.LineStyle = AsposeWordConverters.BorderStyle.ToSpecific(value)); }
        }

        public BorderWeight Weight
        {
            get { throw new NotImplementedException(); }
            set { Apply(border => border.LineStyle = AsposeWordConverters.BorderWeight.ToSpecific(value)); }
        }

        public double WeightDouble
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        internal AsposeBorder(AsposeRange range, params global::Aspose.Words.BorderType[] indexes)
        {
            Range = range;
            _indexes = indexes;
        }

        /// <summary>
        /// The action runs once for each cell and each side; with all four sides, a 2×3 range gives
        /// 24 calls.
        /// </summary>
        private void Apply(Action<Border> action)
        {
            Range.ApplyActionOnCells((row, column, cell) =>
            {
                foreach (var index in _indexes)
                {
                    action(cell.CellFormat.Borders[index]);
                }
            });
        }
    }
}
