/*
 * Describes an HTML fragment with a font for PDF, paper report or Word output; break flags start
 * false and Bottom defaults to 8.
 */
using System.Drawing;
using Board.Reporting.Pdf;
using Board.Reporting.Word;

namespace Board.Reporting.Report
{
    public class ReportHtmlTextSource : IPdfSource, IPaperReportSource, IWordSource
    {
        public bool BreakBefore { get; set; }
        public bool BreakAfter { get; set; }
        public int Bottom { get; set; }
        public string Html { get; set; }
        public ReportFont Font { get; set; }

        public ReportHtmlTextSource()
        {
            Bottom = 8;
        }
    }
}
