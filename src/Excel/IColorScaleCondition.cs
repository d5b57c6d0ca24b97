/*
 * A conditional format whose color points come from an indexed criteria list.
 */
#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	public interface IColorScaleCondition : IFormatCondition
	{
		IColorScaleCriteriaCollection ColorScaleCriteria { get; }
	}
}
