/*
 * Three horizontal placement options for report text, separate from the Excel alignment enum.
 */
namespace Board.Reporting.Report
{
    public enum ReportTextAlignment
    {
        Left,
        Center,
        Right
    }
}
