/*
 * Gives read-only, indexed access to one color scale's criteria.
 */
#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	public interface IColorScaleCriteriaCollection
	{
		IColorScaleCriteria this[int index] { get; }
	}
}
