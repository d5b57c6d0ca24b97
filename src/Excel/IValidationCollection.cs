namespace Board.Reporting.Excel
{
	/// <summary>
	/// Provides the restriction-criteria for input in a cell or range of cells.
	/// </summary>
	public interface IValidationCollection
	{
		/// <summary>
		/// Deletes the data validation for the collection of items.
		/// </summary>
		void Delete();
	}
}
