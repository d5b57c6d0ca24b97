#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

#endregion

namespace Board.Reporting.Excel
{
	/// <summary>
	/// Represents the collection of check box controls.
	/// </summary>
	public interface ICheckBoxCollection : IEnumerable<ICheckBox>
	{
		/// <summary>
		/// Adds a new check box.
		/// </summary>
		/// <param name="range">Range.</param>
		/// <param name="height">Height in points.</param>
		/// <param name="width">Width in points.</param>
		ICheckBox Add(IRange range, int height, int width);
	}
}
