namespace Board.Reporting.Report
{
    public interface IPaperReportSource
    {
        /// <summary>
        /// Whether a page break comes before or after this source.
        /// </summary>
        bool BreakBefore { get; }
        bool BreakAfter { get; }

        /// <summary>
        /// Position (last row or last slide) where the report source ends.
        /// </summary>
        int Bottom { get; }
    }
}
