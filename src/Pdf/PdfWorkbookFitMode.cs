namespace Board.Reporting.Pdf
{
	/// <summary>Specifies how worksheets are fitted to pages when a workbook is saved in PDF format.</summary>
    public enum PdfWorkbookFitMode
	{
		/// <summary>Worksheets are split by number of sheets (if there are several worksheets) and by pages
		/// if the sheet visible area is larger than a page.</summary>
        None,

		/// <summary>Worksheet visible area is fit into one page.</summary>
		FitToPage,

		/// <summary>All worksheet columns are fit into one page in the output file.</summary>
        FitColsToPage
    }
}
