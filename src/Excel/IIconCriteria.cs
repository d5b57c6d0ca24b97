#region Using Directives

using System;

#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// One threshold of an icon set; it decides which icon a value gets.
	/// </summary>
	public interface IIconCriteria
	{
		/// <summary>
		/// Determines whether the conditional value is a value, a percentage, a percentile or an automatic formula.
		/// </summary>
		ConditionValueType Type { get; set; }
		/// <summary>
		/// Determines what operator to use to determine whether the value is greater than or greater than or equal to the conditional value.
		/// </summary>
		FormatConditionOperator Operator { get; set; }
		/// <summary>
		/// Determines the value used to determine whether the value is greater than the conditional value.
		/// </summary>
		double Value { get; set; }
	}
}
