/*
 * Adapts one Aspose.Cells Worksheet to IWorksheet and keeps the owning WorksheetCollection so
 * Delete can remove the sheet by its index. Getters wrap the live library objects anew on each
 * read. Range and Cells both cover the sheet's current display range.
 */
#region Using Directives

using System.Data;
using Aspose.Cells;

#endregion
using Board.Reporting.Excel;

namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeWorksheet : BaseWrapper<Worksheet>, IWorksheet
	{
		private readonly WorksheetCollection _collection;
		/// <summary>
		/// Gets the name of the worksheet.
		/// </summary>
		public string Name
		{
			get { return Data.Name; }
			set { Data.Name = value; }
		}
		public ICustomPropertyCollection CustomProperties
		{
			get { return new AsposeCustomPropertyCollection(Data.CustomProperties); }
		}
		public IPictureCollection Pictures
		{
			get { return new AsposePictureCollection(Data); }
		}
		public ICheckBoxCollection CheckBoxes
		{
			get { return new AsposeCheckBoxCollection(Data); }
		}
		public IRange Range
		{
			get { return new AsposeRange(Data.Cells.MaxDisplayRange); }
		}
		public IRange Cells
		{
			get { return new AsposeRange(Data.Cells.MaxDisplayRange); }
		}

	    internal AsposeWorksheet(WorksheetCollection collection, Worksheet data) : base(data)
	    {
		    _collection = collection;
	    }

		public void Import(DataTable data, string dateFormatString)
		{
			Data.Cells.Clear();
			// Clears every cell first, so nothing from an earlier, larger import remains. The
			// whole table is then written starting at the first cell, with column names as a
			// header row and dates formatted with dateFormatString.
			Data.Cells.ImportDataTable(data, true, 0, 0, data.Rows.Count, data.Columns.Count, true, dateFormatString, true);
		}
		public void FreezePanes(int row, int column)
		{
			// Both zero means no split, so nothing is frozen. Otherwise the split is placed at
			// that row and column, with that many rows and columns frozen; for example (1, 0)
			// freezes the top row.
			if (row == 0 && column == 0)
				return;
			Data.FreezePanes(row, column, row, column);
		}
		public void Delete()
		{
			_collection.RemoveAt(Data.Index);
		}

		public IRange GetCell(int rowIndex, int colIndex)
		{
			return Data.Cells.SingleCellRange(rowIndex, colIndex);
		}
	}
}
