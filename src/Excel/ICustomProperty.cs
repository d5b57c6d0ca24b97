#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Custom document property that can be attached to worksheets and ranges.
	/// </summary>
	public interface ICustomProperty 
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
        /// Removes this property from the collection it belongs to.
        /// </summary>
        void Delete();
	}
}
