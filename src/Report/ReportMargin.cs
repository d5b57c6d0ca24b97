/*
 * Four margins as doubles: left, top, right and bottom.
 */
namespace Board.Reporting.Report
{
    public class ReportMargin
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }
}
