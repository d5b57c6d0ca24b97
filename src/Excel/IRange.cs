#region Using Directives

using System.Net.Mime;

#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Specifies which border.
	/// </summary>
    public enum BorderIndex
	{
		/// <summary>
		/// The left edge of the range.
		/// </summary>
		Left,
		/// <summary>
		/// The right edge of the range.
		/// </summary>
		Right,
		/// <summary>
		/// The top edge of the range.
		/// </summary>
		Top,
		/// <summary>
		/// The bottom edge of the range.
		/// </summary>
		Bottom
	}
	/// <summary>
	/// Specifies the weight of a border.
	/// </summary>
    public enum BorderWeight
	{
		/// <summary>
		/// No border weight.
		/// </summary>
		None,
		/// <summary>
		/// Thin lines.
		/// </summary>
		Thin,
		/// <summary>
		/// Medium lines.
		/// </summary>
		Medium,
		/// <summary>
		/// Thick lines.
		/// </summary>
		Thick,
	}
	/// <summary>
	/// Specifies the horizontal alignment for an object.
	/// </summary>
    public enum HorizontalAlignment
	{
		/// <summary>
		/// Align in the center.
		/// </summary>
		Center,
		/// <summary>
		/// Align to the right.
		/// </summary>
		Right,
		/// <summary>
		/// Align to the left.
		/// </summary>
		Left,
	}
	/// <summary>
	/// Specifies the vertical alignment for an object.
	/// </summary>
    public enum VerticalAlignment
	{
		/// <summary>
		/// Align to the top.
		/// </summary>
		Top,
		/// <summary>
		/// Align to the center.
		/// </summary>
		Center,
		/// <summary>
		/// Align to the bottom.
		/// </summary>
		Bottom,
	}

	/// <summary>
	/// Represents a cell, a row, a column, a selection of cells containing one or more contiguous blocks of cells, or a 3D range.
	/// </summary>
	public interface IRange : ICellsRetriever, IApplicationGetter
	{
		/// <summary>
		/// Returns the index number of the sheet containing the range. Read-only.
		/// </summary>
		int Sheet { get; }
		/// <summary>
		/// Returns an object that represents the worksheet containing the specified range. Read-only.
		/// </summary>
		IWorksheet Worksheet { get; }
        /// <summary>
        /// Returns a Long value that represents the index number of the first row or first column in the specified range
        /// </summary>
        int Row { get; }
		/// <summary>
		/// Returns a Long value that represents the index of the first column in the specified range.
		/// </summary>
        int Column { get; }
		/// <summary>
		/// Returns a  object that represents the range of rows in a specified range.
		/// </summary>
		IRange Rows { get; }
		/// <summary>
		/// Returns a  object that represents the range of columns in a specified range.
		/// </summary>
		IRange Columns { get; }
		/// <summary>
		/// Returns the number of cells in the specified range.
		/// </summary>
		int Count { get; }
		/// <summary>
		/// Returns/sets the width, in points, of a cell.
		/// </summary>
		int Width { get; set; }
		/// <summary>
		/// Returns/sets the height, in points, of a cell.
		/// </summary>
		int Height { get; set; }
		/// <summary>
		/// Gets object that represents the font of a specified object.
		/// </summary>
		/// <returns>
		/// Returns object that represents the font of a specified object.  
		/// </returns>
		IFontStyle Font { get; }
		/// <summary>
		/// Returns object that represents the interior of a specified object.
		/// </summary>
		/// <returns>
		/// An object that represents the interior of a specified object.
		/// </returns>
		IStyle Interior { get; }
		/// <summary>
        /// Gets an object that represents the borders of the specified range.
		/// </summary>
		/// <returns>
        /// An object that represents the borders of the specified range.
		/// </returns>
		IBorderCollection Borders { get; }
		/// <summary>
		/// Gets a value that indicates when a cell (or range of cells) is locked.
		/// </summary>
		/// <returns>
		/// true if everything in the cell or range is locked (including empty cells); false if none of the cells are locked.
		/// </returns>
		bool Locked { get; set; }
		/// <summary>
        /// Gets a value that indicates if the text will wrap in the object.
		/// </summary>
		/// <returns>
        /// true if the text is wrapped within the object.
		/// </returns>
		bool WrapText { get; set; }
		/// <summary>
		/// Gets the horizontal alignment of the specified object.
		/// </summary>
		/// <returns>
		/// A Variant value that indicates the horizontal alignment for the specified object.
		/// </returns>
		HorizontalAlignment HorizontalAlignment { get; set; }
		/// <summary>
		/// Gets the vertical alignment of the specified object.
		/// </summary>
		/// <returns>
		/// A Variant value that indicates the vertical alignment of the specified object.
		/// </returns>
		VerticalAlignment VerticalAlignment { get; set; }
		/// <summary>
		/// Returns a conditional formatting set
		/// </summary>
		IFormatConditionCollection FormatConditions { get; }
		/// <summary>
		/// Gets representing the data validation for a range.
		/// </summary>
		/// <returns>
		/// Represents data validation for a range.
		/// </returns>
		IValidationCollection Validation { get; }
		/// <summary>
		/// Returns/sets the format code for the object as a string (see "Number Formats" in Help for more information).
		/// </summary>
		string NumberFormat { get; set; }

        /// <summary>
        /// Sets the value of a cell. 
		/// </summary>
		object Value { set; }
		/// <summary>
		/// Returns an object that represents a cell range.
		/// </summary>
		IRange this[IRange startCell, IRange endCell] { get; }
		/// <summary>
		/// Returns the value of a cell range.
		/// </summary>
		object[,] GetValue();
		/// <summary>
		/// Changes the width of the columns in the range to achieve the best fit.
		/// </summary>
		void Autofit(bool rows = true, bool columns = true);
		/// <summary>
		/// Merges the cells of the range.
		/// </summary>
		void Merge();
		/// <summary>
		/// Clears the formatting of the range.
		/// </summary>
		void ClearFormats();
		/// <summary>
		/// Clears the entire range.
		/// </summary>
		void Clear();
		/// <summary>
		/// Hides rows in the range.
		/// </summary>
		void HideRows();
	}
}
