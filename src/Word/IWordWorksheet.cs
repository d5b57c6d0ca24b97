using System;
using Board.Reporting.Excel;

namespace Board.Reporting.Word
{
	/// <summary>
	/// A worksheet rendered into a document.
	/// </summary>
	public interface IWordWorksheet : IWorksheet, IDisposable
	{
		/// <summary>
		/// Sets how column widths are fitted.
		/// </summary>
		WordWorksheetFitMode FitMode { set; }
	}

	/// <summary>
	/// Specifies how column widths of a worksheet are fitted in a document.
	/// </summary>
	public enum WordWorksheetFitMode
	{
		/// <summary>
		/// Column widths are adjusted to fit the contents.
		/// </summary>
		AutoFitContents,
		/// <summary>
		/// Column widths are not specified explicitly; columns fit the window width.
		/// </summary>
		AutoFitWindow,
		/// <summary>
		/// Column widths are specified as absolute units.
		/// </summary>
		FixedColumnWidth
	}
}
