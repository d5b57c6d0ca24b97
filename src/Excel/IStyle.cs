#region Using Directives

using System.Drawing;

#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
    /// Represents a style.
	/// </summary>
	public interface IStyle
	{
		/// <summary>
        /// Specifies the color of the object.
		/// </summary>
		/// <returns>
        /// color of the object.
		/// </returns>
		Color Color { get; set; }
	}
}
