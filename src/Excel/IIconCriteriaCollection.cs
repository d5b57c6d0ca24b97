#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Criteria are looked up by position, one for each icon threshold.
	/// </summary>
	public interface IIconCriteriaCollection
	{
		/// <summary>
		/// Returns the element of a collection with a given index.
		/// </summary>
		IIconCriteria this[int index] { get; }
	}
}
