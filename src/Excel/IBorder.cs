#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Specifies the line style for a border.
	/// </summary>
    public enum BorderStyle
	{
        None,
		/// <summary>
		/// Continuous line.
		/// </summary>
        Continuous,
	}

	/// <summary>
	/// Represents borders for a range
	/// </summary>
	public interface IBorder : IStyle
	{
		/// <summary>
		/// Returns/sets a value that represents the line style for the specified border.
		/// </summary>
		BorderStyle LineStyle { get; set; }
		/// <summary>
		/// Sets the weight of the border using a relative size that represents the thickness.
		/// </summary>
		double WeightDouble { set; }
		/// <summary>
		/// Returns/sets a value that represents the weight (thickness) of a border.
		/// </summary>
		BorderWeight Weight { get; set; }
	}
}
