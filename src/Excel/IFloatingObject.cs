namespace Board.Reporting.Excel
{
	/// <summary>
	/// Represents an object that can contain drawn or pasted objects.
	/// </summary>
	public interface IFloatingObject
	{
        /// <summary>
        /// Returns an object that represents a range.
        /// </summary>
        IRange RefersTo { get; }
		/// <summary>
		/// Returns/sets the distance between the left edge of the object and the left edge of column A.
		/// </summary>
		int Left { get; set; }
		/// <summary>
		/// Returns/sets the distance between the top edge of the object and the top of row 1.
		/// </summary>
		int Top { get; set; }
		/// <summary>
		/// Returns/sets the width, in points, of the object.
		/// </summary>
		int Width { get; set; }
		/// <summary>
		/// Returns/sets the height, in points, of the object.
		/// </summary>
		int Height { get; set; }
	}
}
