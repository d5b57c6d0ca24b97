#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// A single named workbook property whose value is given as text.
	/// </summary>
	public interface ICustomDocumentProperty
    {
        /// <summary>
        /// Returns the Name of a custom document property collection.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Returns the value of a custom document property collection item.
        /// </summary>
        string Value { get; }

        /// <summary>
        /// Removes this property from its collection by name.
        /// </summary>
        void Delete();
	}
}
