/*
 * Neutral conditional-format enums, plus the base contract every condition shares: a target range
 * and priority handling. Each enum member here has a matching entry in the Aspose converter
 * tables.
 */
#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
    public enum FormatConditionType
    {
        CellValue
    }
    public enum FormatConditionOperator
    {
        Equal,
        Greater,
        GreaterEqual,
        Less,
        LessEqual
    }
    public enum ConditionValueType
    {
        ValueNumber
    }

    public interface IFormatCondition
    {
		/// <summary>
		/// Gets the cell range.
		/// </summary>
        /// <returns>The cell range.</returns>
		IRange ReferTo { get; }
        void SetFirstPriority();
        bool HasFirstPriority();
    }
}
