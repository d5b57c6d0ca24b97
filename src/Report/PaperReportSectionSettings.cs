/*
 * Page setup for a report section; new instances default to portrait A4, while Header, Footer and
 * Margin stay null until assigned.
 */
namespace Board.Reporting.Report
{
    public class PaperReportSectionSettings
    {
        public PaperReportHeader Header { get; set; }
        public PaperReportFooter Footer { get; set; }
        public bool Landscape { get; set; }
        public ReportPageSize PageSize { get; set; }
        public ReportMargin Margin { get; set; }

        public PaperReportSectionSettings()
        {
            Landscape = false;
            PageSize = ReportPageSize.A4;
        }
    }
}
