#region Using Directives

using System.Collections.Generic;

#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Represents conditional formatting for worksheet objects.
	/// </summary>
	public interface IFormatConditionCollection : IEnumerable<IFormatCondition>
	{
		/// <summary>
		/// Adds a cell value condition.
		/// </summary>
		/// <param name="conditionOperator">Operator.</param>
		/// <param name="formula">Conditions formula.</param>
		/// <param name="s">Condition style.</param>
		/// <returns>Condition.</returns>
		ICellValueCondition AddCellValue<T>(FormatConditionOperator conditionOperator, T formula, object s = null);
		/// <summary>
		/// Adds a data bar condition.
		/// </summary>
		/// <returns>Condition.</returns>
		IDatabarFormatCondition AddDatabar();
        /// <summary>
        /// Adds a color scale condition.
        /// </summary>
        /// <returns>Condition.</returns>
        IColorScaleCondition AddColorScale();
        /// <summary>
        /// Adds an icon set condition.
        /// </summary>
        IIconSetCondition AddIconSet();
        /// <summary>
        /// Deletes a condition.
        /// </summary>
        void Delete();
	}
}
