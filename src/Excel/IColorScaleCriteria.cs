/*
 * One color-scale point, pairing a color with a typed threshold value.
 */
#region Using Directives

using System;

#endregion

namespace Board.Reporting.Excel
{
	public interface IColorScaleCriteria : IStyle
	{
		ConditionValueType Type { get; set; }
		double Value { get; set; }
	}
}
