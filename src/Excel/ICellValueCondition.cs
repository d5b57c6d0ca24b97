/*
 * Exposes a cell-value rule's formula and operator, and the font and fill it applies.
 */
#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	public interface ICellValueCondition : IFormatCondition
	{
		string Formula { get; }
		FormatConditionOperator Operator { get; }
		IFontStyle Font { get; }
		IStyle Interior { get; }
	}
}
