using Board.Reporting.Report;

namespace Board.Reporting.Pdf
{
    /// <summary>
    /// A source that AsposePdfDocument can add to a PDF report.
    /// </summary>
    public interface IPdfSource : IPaperReportSource
    {
    }
}
