#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Conditional format that shows icons chosen by the threshold criteria.
	/// </summary>
	public interface IIconSetCondition : IFormatCondition
	{
		/// <summary>
		/// True if only the required icon is shown. 
		/// </summary>
		bool ShowIconOnly { get; set; }
		/// <summary>
		/// The set of icons the IconSetCondition contains.
		/// </summary>
		IconSet IconSet { get; set; }
		/// <summary>
		/// Returns the collection representing criteria in a conditional formatting icon set.
		/// </summary>
		IIconCriteriaCollection IconCriteria { get; }
	}
}
