#region Using Directives

using System.Drawing;

#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Check box control.
	/// </summary>
	public interface ICheckBox : IFloatingObject
	{
		/// <summary>
		/// Returns the object's interior color.
		/// </summary>
		Color Color { get; set; }
		/// <summary>
		/// Gets or sets the box value.
		/// </summary>
		bool Value { get; set; }
	}
}
