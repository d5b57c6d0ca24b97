/*
 * A report document for paged sources that also accepts section breaks carrying page settings.
 */
using Board.Reporting.Excel;

namespace Board.Reporting.Report
{
    public interface IPaperReportDocument<in TSource> : IReportDocument<TSource>
        where TSource : IPaperReportSource
    {
        void NewSection(PaperReportSectionSettings settings);
    }
}
