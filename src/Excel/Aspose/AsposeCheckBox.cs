/*
 * Wraps an Aspose CheckBox shape with its worksheet, passing position, size, fill colour and
 * checked state straight through to the shape.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Range = Aspose.Cells.Range;


namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeCheckBox : BaseWrapper<CheckBox>, ICheckBox
	{
		#region Fields

		private readonly Worksheet _worksheet;

		#endregion
		
		
		#region Properties

		public IRange RefersTo
		{
			get
			{
				// The shape's upper-left anchor picks one cell, and a range spanning only that
				// cell is built from its name so callers get an IRange.
				Cell cell = _worksheet.Cells.GetCell(Data.UpperLeftRow, Data.UpperLeftColumn);
				Range range = _worksheet.Cells.CreateRange(cell.Name, cell.Name);
				return new AsposeRange(range);
			}
		}

		public int Left
		{
			get { return Data.Left; }
			set { Data.Left = value; }
		}

		public int Top
		{
			get { return Data.Top; }
			set { Data.Top = value; }
		}

		public int Width
		{
			get { return Data.Width; }
			set { Data.Width = value; }
		}

		public int Height
		{
			get { return Data.Height; }
			set { Data.Height = value; }
		}

		public Color Color
		{
			get { return Data.Fill.SolidFill.Color; }
			set
			{
				// The fill type is set to solid first, so the colour is applied as a solid fill.
				Data.Fill.FillType = FillType.Solid;
				Data.Fill.SolidFill.Color = value;
			}
		}

		public bool Value
		{
			get { return Data.Value; }
			set { Data.Value = value; }
		}

		#endregion


		#region Ctors

		internal AsposeCheckBox(Worksheet worksheet, CheckBox data)
			: base(data)
		{
			_worksheet = worksheet;
		}

		#endregion
	}
}
