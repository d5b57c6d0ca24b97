/*
 * Presents one or more sides of an Aspose Range as a single IBorder. Getters go through
 * CurrentSharedValue, which asks CurrentValue for each side in _indexes and returns a value only
 * when all sides agree. Otherwise it falls back to the top border of the workbook's default style.
 * CurrentValue reads only the cells on the edge that matches the side, and those cells must also
 * agree. Setters call SetOutlineBorder once per side, keeping that side's current colour or line
 * style for whichever the caller does not supply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
	internal class AsposeBorder : BaseWrapper<Range>, IBorder
	{
		#region Fields

		/// <summary>
		/// The sides this wrapper covers; every getter and setter loops over them.
		/// </summary>
		private readonly BorderType[] _indexes;

		#endregion


		#region Properties

		public System.Drawing.Color Color
		{
			get { return CurrentSharedValue(border => border.Color); }
			set { SetColor(value); }
		}

		public BorderStyle LineStyle
		{
			get { return CurrentSharedValue(border => border.LineStyle).GetStyle(); }

			set
			{
				// None clears every side; any other style sets Thin, but only on sides whose
				// current type fails IsVisibleCellBorderTypeValue, so existing visible lines keep
				// their style.
				if (value == BorderStyle.None)
					SetBorderType(CellBorderType.None);
				else
					SetBorderType(CellBorderType.Thin, type => !type.IsVisibleCellBorderTypeValue());
			}
		}

		public BorderWeight Weight
		{
			get { return CurrentSharedValue(border => border.LineStyle).GetWeight(); }

			set { SetBorderType(value.ToCellType()); }
		}

		public double WeightDouble
		{
			set { Weight = IBorderExtensions.ToEnum(value); }
		}
		#endregion


		#region Ctors

		internal AsposeBorder(Range data, params BorderType[] indexes)
			: base(data)
		{
			_indexes = indexes;
		}

		#endregion


		#region Methods

		private void SetBorderType(CellBorderType type, Func<CellBorderType, bool> onlyIf = null)
		{
			foreach (BorderType i in _indexes)
			{
				// When a filter is given, a side is skipped if the filter rejects its current line
				// style.
				if (onlyIf != null && !onlyIf(CurrentValue(i, border => border.LineStyle)))
					continue;

				Data.SetOutlineBorder(i, type, CurrentValue(i, border => border.Color));
			}
		}

		private void SetColor(System.Drawing.Color color)
		{
			foreach (BorderType i in _indexes)
			{
				CellBorderType type = CurrentValue(i, border => border.LineStyle);
				// A side whose current type fails the visibility check is given Thin, so the new
				// colour is applied together with a line.
				if (!type.IsVisibleCellBorderTypeValue())
					type = CellBorderType.Thin;
				
				Data.SetOutlineBorder(i, type, color);
			}
		}

		private T CurrentSharedValue<T>(Func<Border, T> get)
		{
			// Distinct uses default equality; e.g. four sides all Thin give one value, which is
			// returned, while Thin and Medium give two, so the default is used.
			List<T> values = _indexes.Select(t => CurrentValue(t, get)).Distinct().ToList();
			if (values.Count == 1)
				return values.First();

			Style style = Data.Worksheet.Workbook.DefaultStyle;
			return get(style.Borders[BorderType.TopBorder]);
		}

		private T CurrentValue<T>(BorderType index, Func<Border, T> getValue)
		{
			Style style = Data.Worksheet.Workbook.DefaultStyle;
			// Cells with no style are read through the workbook default style.
			Func<Cell, T> getBorderValue = cell => getValue((cell.GetStyle() ?? style).Borders[index]);

			Func<Cell, bool> condition = null;
			switch (index)
			{
				case BorderType.TopBorder:
					condition = cell => cell.Row == Data.FirstRow;
					break;
				case BorderType.BottomBorder:
					// Only the last row counts; e.g. FirstRow 4 with RowCount 3 gives 4 + 3 - 1 =
					// row 6.
					condition = cell => cell.Row == Data.FirstRow + Data.RowCount - 1;
					break;
				case BorderType.LeftBorder:
					condition = cell => cell.Column == Data.FirstColumn;
					break;
				case BorderType.RightBorder:
					condition = cell => cell.Column == Data.FirstColumn + Data.ColumnCount - 1;
					break;
				default:
					// Side types other than the four outer edges are not edge-based, so the
					// default style answers directly.
					return getValue(style.Borders[index]);
			}

			// Grouping by value yields one group only when every edge cell agrees; an empty
			// selection or mixed values fall back to the default.
			var values = Data.Cells().Where(condition).GroupBy(getBorderValue).ToList();
			if (values.Count == 1)
				return values.First().Key;

			return getValue(style.Borders[index]);
		}

		#endregion
	}
}
