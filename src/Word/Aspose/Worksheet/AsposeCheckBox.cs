using Board.Reporting.Excel;
using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Words.Markup;
using Aspose.Words;
using Border = Aspose.Words.Border;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    /// <summary>
    /// Every cell in the range gets a copy of one checkbox tag, and Value sets them all. Width and
    /// height are fixed at 16, and Top and Color are ignored on set.
    /// </summary>
    internal class AsposeCheckBox : ICheckBox
    {
        private readonly AsposeRange _range;
        private readonly StructuredDocumentTag _checkBox;
        private readonly List<StructuredDocumentTag> _checkBoxes = new List<StructuredDocumentTag>();

        public IRange RefersTo => _range;

        public int Left
        {
            get { throw new NotImplementedException(); }

            set
            {
                // Horizontal position can only be shown as left cell padding, given in pixels.
                _range.ApplyActionOnCells((row, column, cell) =>
                {
                    cell.CellFormat.LeftPadding = ConvertUtil.PixelToPoint(value);
                });
            }
        }

        public int Top { get { throw new NotImplementedException(); } set { } }

        public int Width { get { return 16; } set { } }

        public int Height { get { return 16; } set { } }

        public Color Color { get { throw new NotImplementedException(); } set { } }

        public bool Value
        {
            get { throw new NotImplementedException(); }
            set { _checkBoxes.ForEach(checkBox => checkBox.Checked = value); }
        }

        public AsposeCheckBox(DocumentBuilder builder, AsposeRange range, int width, int height)
        {
            _range = range;
            _checkBox = new StructuredDocumentTag(builder.Document, SdtType.Checkbox, MarkupLevel.Inline)
            {
                Checked = false
            };

            _range.ApplyActionOnCells((row, column, cell) =>
            {
                // Padding is removed before centering so the checkbox sits in the middle of the
                // cell.
                cell.CellFormat.WrapText = true;
                cell.CellFormat.FitText = true;
                cell.CellFormat.SetPaddings(0, 0, 0, 0);
                // A node stands in one place only, so cells after the first get a copy of the tag;
                // the constructor's width and height are not used.
                var checkBox = _checkBoxes.Count == 0 ? _checkBox : (StructuredDocumentTag)_checkBox.Clone(true);
                _checkBoxes.Add(checkBox);
                cell.LastParagraph.Runs.Add(checkBox);
            });

            _range.HorizontalAlignment = HorizontalAlignment.Center;
            _range.VerticalAlignment = VerticalAlignment.Center;
        }
    }
}
