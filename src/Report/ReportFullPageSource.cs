/*
 * A title and subtitle block, each with its own font, usable as a PDF, paper report, Word and
 * PowerPoint source; it always reports breaks before and after and a Bottom of zero.
 */
using System.Drawing;
using Board.Reporting.Pdf;
using Board.Reporting.PowerPoint;
using Board.Reporting.Word;

namespace Board.Reporting.Report
{
    public class ReportFullPageSource : IPdfSource, IPaperReportSource, IWordSource, IPowerPointSource
    {
        public bool BreakBefore => true;
        public bool BreakAfter => true;
        public int Bottom => 0;
        public Color Background { get; set; }

        public string Title { get; set; }
        public ReportFont TitleFont { get; set; }
        public string SubTitle { get; set; }
        public ReportFont SubTitleFont { get; set; }
    }
}
