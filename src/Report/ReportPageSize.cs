/*
 * Paper sizes a section can request; AsposeWorkbook.SaveToPdf maps each one to an Aspose
 * PaperSizeType.
 */
namespace Board.Reporting.Report
{
    public enum ReportPageSize
    {
        A4,
        Letter,
        A5,
        Legal,
        A3
    }
}
