/*
 * Describes an image given as a stream plus its origin width and height, for PDF, paper report or
 * Word output; Bottom defaults to 8 and the break flags to false.
 */
using System.IO;
using Board.Reporting.Pdf;
using Board.Reporting.Word;

namespace Board.Reporting.Report
{
    public class ReportImageSource : IPdfSource, IPaperReportSource, IWordSource
    {
        public bool BreakBefore { get; set; }
        public bool BreakAfter { get; set; }
        public int Bottom { get; set; }
        public Stream Stream { get; set; }
        public int OriginWidth { get; set; }
        public int OriginHeight { get; set; }
        
        public ReportImageSource()
        {
            Bottom = 8;
        }
    }
}
