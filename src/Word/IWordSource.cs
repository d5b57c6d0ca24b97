using Board.Reporting.Report;

namespace Board.Reporting.Word
{
    /// <summary>
    /// A source that AsposeWordDocument can add to a Word report.
    /// </summary>
    public interface IWordSource : IPaperReportSource
    {
    }
}
