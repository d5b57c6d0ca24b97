#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// A conditional format that draws a data bar in each cell, in its Color.
	/// </summary>
	public interface IDatabarFormatCondition : IFormatCondition, IStyle
	{
	}
}
