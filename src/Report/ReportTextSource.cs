/*
 * Describes plain text with a font for PDF, paper report or Word output; Bottom defaults to 16,
 * twice the HTML and image sources' default.
 */
using System.Drawing;
using Board.Reporting.Pdf;
using Board.Reporting.Word;

namespace Board.Reporting.Report
{
    public class ReportTextSource : IPdfSource, IPaperReportSource, IWordSource
    {
        public bool BreakBefore { get; set; }
        public bool BreakAfter { get; set; }
        public int Bottom { get; set; }
        public string Text { get; set; }
        public ReportFont Font { get; set; }

        public ReportTextSource()
        {
            Bottom = 16;
        }
    }
}
