#region Using Directives


#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Represents font attributes (font name, font size, color, and so on) for an object.
	/// </summary>
	public interface IFontStyle : IStyle
	{
		/// <summary>
		/// Returns/sets the font size in points.
		/// </summary>
		double Size { get; set; }
		/// <summary>
		/// Returns/sets whether the font is bold.
		/// </summary>
		bool Bold { get; set; }
		/// <summary>
		/// Returns/sets whether the font is italic.
		/// </summary>
		bool Italic { get; set; }
		/// <summary>
		/// Returns/sets the font name.
		/// </summary>
		string Name { get; set; }
	}
}
