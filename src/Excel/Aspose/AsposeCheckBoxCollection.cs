/*
 * Lists and adds check boxes on one worksheet, wrapping each Aspose CheckBox in a new
 * AsposeCheckBox that also holds the worksheet.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;
using Aspose.Cells.Drawing;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeCheckBoxCollection : ICheckBoxCollection
	{
		#region Fields

		private readonly Worksheet _worksheet;
		
		#endregion
		
		
		#region Ctors

		internal AsposeCheckBoxCollection(Worksheet worksheet)
		{
			_worksheet = worksheet;
		}

		#endregion


		#region Methods

		public ICheckBox Add(IRange range, int height, int width)
		{
			// IRange positions are turned into Aspose indexes by subtracting one; e.g. row 3,
			// column 2 become 2 and 1.
			int row = range.Row - 1;
			int column = range.Column - 1;
			int index = _worksheet.CheckBoxes.Add(row, column, height, width);
			CheckBox checkBox = _worksheet.CheckBoxes[index];
			return new AsposeCheckBox(_worksheet, checkBox);
		}

		public IEnumerator<ICheckBox> GetEnumerator()
		{
			// Every enumeration builds fresh wrappers over the shapes present at that moment.
			return _worksheet.CheckBoxes.Select(c=>new AsposeCheckBox(_worksheet, c)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
