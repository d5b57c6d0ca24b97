/*
 * Holds the text, background, alignment and font of one header or footer slot; the constructor
 * gives it a default ReportFont so Font starts non-null.
 */
using System.Drawing;

namespace Board.Reporting.Report
{
    public class PaperReportHeaderFooterPlaceholder
    {
        public Color Background { get; set; }
        public ReportTextAlignment Alignment { get; set; }
        public string Text { get; set; }
        public ReportFont Font { get; set; }

        public PaperReportHeaderFooterPlaceholder()
        {
            Font = new ReportFont();
        }
    }
}
