#region Using Directives

using System.Collections;
using System.Collections.Generic;

#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// A collection of worksheets.
	/// </summary>
    public interface IWorksheetCollection : IEnumerable<IWorksheet>
    {
        /// <summary>
        /// Returns the number of elements in the collection. Read-only Long.
        /// </summary>
        int Count { get; }

	    /// <summary>
	    /// Returns worksheet by name.
	    /// </summary>
	    /// <param name="name">Case insensitive.</param>
	    IWorksheet this[string name] { get; }

		/// <summary>
		/// Returns worksheet by index.
		/// </summary>
		IWorksheet this[int index] { get; }
	
		/// <summary>
		/// Adds a new worksheet to the worksheets collection with a specified name and returns it to the caller. 
		/// </summary>
		IWorksheet Add(string name);

        /// <summary>
        /// Returns the worksheet at the specified index, adding worksheets as needed, and sets its name.
        /// </summary>
        IWorksheet AddOrUpdate(int index, string name);
     }
}
