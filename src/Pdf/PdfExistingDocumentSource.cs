/*
 * Source for an existing PDF whose pages are appended whole, always with a page break before and
 * after.
 */
using System.IO;
using Board.Reporting.Report;

namespace Board.Reporting.Pdf
{
    public class PdfExistingDocumentSource : IPdfSource, IPaperReportSource
    {
        public bool BreakBefore => true;
        public bool BreakAfter => true;
        public int Bottom => 0;
        public Stream Stream { get; set; }
    }
}
