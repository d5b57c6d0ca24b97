#region Using Directives

using Board.Reporting.Excel;

#endregion

namespace Board.Reporting.PowerPoint
{
	/// <summary>
	/// Defines static slide size constants. Slides with the different sizes.
	/// </summary>
    public enum PowerPointSlideSize
	{
		/// <summary>
		/// Standard, 4:3 slide.
		/// </summary>
		Standard,
		/// <summary>
		/// Widescreen, 16:9 slide.
		/// </summary>
	    WideScreen,

	}
}
