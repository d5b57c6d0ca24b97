/*
 * Script tokens that differ only in case: $p for the current page, $P for the page total.
 */
namespace Board.Reporting.Pdf.Aspose
{
    internal static class AsposePdfConsts
    {
        internal const string ScriptCommandForCurrentPageNumber = "$p";
        internal const string ScriptCommandForTotalNumberOfPages = "$P";
    }
}
