/*
 * Defines the page-number and total-pages placeholder tokens, and a regex alternation that matches
 * either token in text.
 */
namespace Board.Reporting.Report
{
    public static class PaperReportConsts
    {
        public const string ScriptCommandForCurrentPageNumber = "@PageNumber", ScriptCommandForTotalNumberOfPages = "@TotalPageNumber";
        public static readonly string ScriptsRegex = $"{ScriptCommandForCurrentPageNumber}|{ScriptCommandForTotalNumberOfPages}";
    }
}
