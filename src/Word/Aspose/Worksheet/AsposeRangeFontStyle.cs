/*
 * Gathers font settings for a range into one ReportFont and writes them to the text already in the
 * cells. Each setter updates that value and then calls Apply. Apply walks every run in every cell
 * of the range and sets its font from the whole value, so each call applies all earlier settings
 * again. Text added to the cells later is not affected until Apply runs again.
 */
using Aspose.Words;
using Aspose.Words.Tables;
using Board.Reporting.Excel;
using Board.Reporting.Report;
using System;
using System.Drawing;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeRangeFontStyle : IFontStyle
    {
        private readonly AsposeRange _range;
        private ReportFont _value;

        public Color Color
        {
            get { throw new NotImplementedException(); }
            set
            {
                _value.Foreground = value;
                Apply();
            }
        }

        public double Size
        {
            get { throw new NotImplementedException(); }
            set
            {
                _value.Size = (float)value;
                Apply();
            }
        }

        public bool Bold
        {
            get { throw new NotImplementedException(); }
            set
            {
                _value.Bold = value;
                Apply();
            }
        }

        public bool Italic
        {
            get { throw new NotImplementedException(); }
            set
            {
                _value.Italic = value;
                Apply();
            }
        }

        public string Name
        {
            get { throw new NotImplementedException(); }
            set
            {
                _value.Family = value;
                Apply();
            }
        }

        public AsposeRangeFontStyle(AsposeRange range)
        {
            _range = range;
            _value = new ReportFont();
        }

        public void Apply()
        {
            _range.ApplyActionOnCells((row, column, cell) =>
            {
                // Passing true to GetChildNodes searches all descendants, so runs nested below the
                // cell's paragraphs are also changed. A cell without runs is left as it is.
                foreach (global::Aspose.Words.Run run in cell.GetChildNodes(global::Aspose.Words.NodeType.Run, true))
                {
                    run.Font.Set(_value);
                }
            });
        }
    }
}
