// Stand-in for Aspose.Cells written from the calls in src/: cells and ranges (0-based), handed on to ClosedXML.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum ShiftType { None }

    /// <summary>
    /// In the order of ClosedXML's XLDataType, so each casts to the one of the same place.
    /// </summary>
    public enum CellValueType { IsNull, IsBool, IsNumeric, IsString, IsError, IsDateTime, IsTimeSpan }

    public struct CellArea
    {
        public int StartRow;
        public int EndRow;
        public int StartColumn;
        public int EndColumn;

        internal bool Intersects(CellArea other) => StartRow <= other.EndRow && other.StartRow <= EndRow && StartColumn <= other.EndColumn && other.StartColumn <= EndColumn;

        /// <summary>
        /// The parts of this area left when the cut is taken out: up to four areas (above, below,
        /// left and right of the cut).
        /// </summary>
        internal CellArea[] Subtract(CellArea cut)
        {
            if (!Intersects(cut))
            {
                return new[] { this };
            }
            int top = Math.Max(StartRow, cut.StartRow), bottom = Math.Min(EndRow, cut.EndRow);
            var parts = new[]
            {
                new CellArea { StartRow = StartRow, EndRow = cut.StartRow - 1, StartColumn = StartColumn, EndColumn = EndColumn },
                new CellArea { StartRow = cut.EndRow + 1, EndRow = EndRow, StartColumn = StartColumn, EndColumn = EndColumn },
                new CellArea { StartRow = top, EndRow = bottom, StartColumn = StartColumn, EndColumn = cut.StartColumn - 1 },
                new CellArea { StartRow = top, EndRow = bottom, StartColumn = cut.EndColumn + 1, EndColumn = EndColumn },
            };
            return parts.Where(p => p.StartRow <= p.EndRow && p.StartColumn <= p.EndColumn).ToArray();
        }

        internal IXLRange ToXl(IXLWorksheet sheet) => sheet.Range(StartRow + 1, StartColumn + 1, EndRow + 1, EndColumn + 1);

        internal static CellArea FromXl(IXLRangeAddress address)
        {
            return new CellArea
            {
                StartRow = address.FirstAddress.RowNumber - 1,
                StartColumn = address.FirstAddress.ColumnNumber - 1,
                EndRow = address.LastAddress.RowNumber - 1,
                EndColumn = address.LastAddress.ColumnNumber - 1,
            };
        }
    }

    /// <summary>
    /// The cells of one sheet; rows and columns are 0-based.
    /// </summary>
    public class Cells
    {
        private readonly Worksheet _sheet;

        internal Cells(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public Cell this[int row, int column] => new Cell(_sheet, row, column);

        public Cell GetCell(int row, int column) => this[row, column];

        public Range CreateRange(int firstRow, int firstColumn, int rowCount, int columnCount) => new Range(_sheet, firstRow, firstColumn, rowCount, columnCount);

        /// <summary>
        /// Corners by their A1 names, e.g. "B2" and "D4".
        /// </summary>
        public Range CreateRange(string upperLeftCell, string lowerRightCell)
        {
            var first = _sheet.Xl.Cell(upperLeftCell).Address;
            var last = _sheet.Xl.Cell(lowerRightCell).Address;
            return CreateRange(first.RowNumber - 1, first.ColumnNumber - 1, last.RowNumber - first.RowNumber + 1, last.ColumnNumber - first.ColumnNumber + 1);
        }

        /// <summary>
        /// From A1 to the last used row and column (values or formats); A1 alone on an empty sheet.
        /// </summary>
        public Range MaxDisplayRange
        {
            get
            {
                var lastRow = _sheet.Xl.LastRowUsed(XLCellsUsedOptions.All);
                var lastColumn = _sheet.Xl.LastColumnUsed(XLCellsUsedOptions.All);
                return CreateRange(0, 0, lastRow == null ? 1 : lastRow.RowNumber(), lastColumn == null ? 1 : lastColumn.ColumnNumber());
            }
        }

        /// <summary>
        /// Pixels at the default font's 7-pixel digit width: a width of 8.43 characters is 64 pixels.
        /// </summary>
        public int GetColumnWidthPixel(int column) => (int)Math.Round(_sheet.Xl.Column(column + 1).Width * 7 + 5);

        public void SetColumnWidthPixel(int column, int pixels) => _sheet.Xl.Column(column + 1).Width = Math.Max(0, Math.Truncate((pixels - 5) / 7.0 * 100 + 0.5) / 100);

        /// <summary>
        /// Row heights are kept in points; a pixel is 3/4 point.
        /// </summary>
        public int GetRowHeightPixel(int row) => (int)Math.Round(_sheet.Xl.Row(row + 1).Height / 0.75);

        public void SetRowHeightPixel(int row, int pixels) => _sheet.Xl.Row(row + 1).Height = pixels * 0.75;

        public Style GetCellStyle(int row, int column) => Style.FromXl(_sheet.Xl.Cell(row + 1, column + 1).Style);

        public void DeleteRange(int startRow, int startColumn, int endRow, int endColumn, ShiftType shiftType) => _sheet.Xl.Range(startRow + 1, startColumn + 1, endRow + 1, endColumn + 1).Clear(XLClearOptions.Contents | XLClearOptions.NormalFormats);

        public void HideRows(int row, int count) => _sheet.Xl.Rows(row + 1, row + count).Hide();

        /// <summary>
        /// Empties every cell of the sheet, values and formats.
        /// </summary>
        public void Clear() => _sheet.Xl.Cells().Clear(XLClearOptions.Contents | XLClearOptions.NormalFormats);

        /// <summary>
        /// Writes the table at (firstRow, firstColumn), the column names first when asked; dates
        /// get the given number format, and strings that read as numbers in the workbook's
        /// culture become numbers when asked.
        /// </summary>
        public void ImportDataTable(DataTable table, bool isFieldNameShown, int firstRow, int firstColumn, int rowNumber, int columnNumber, bool insertRows, string dateFormatString, bool convertStringToNumber)
        {
            var culture = _sheet.Workbook.Settings.CultureInfo;
            int row = firstRow + 1;
            if (isFieldNameShown)
            {
                for (int c = 0; c < columnNumber; c++)
                {
                    _sheet.Xl.Cell(row, firstColumn + c + 1).Value = table.Columns[c].ColumnName;
                }
                row++;
            }
            for (int r = 0; r < rowNumber; r++, row++)
            {
                for (int c = 0; c < columnNumber; c++)
                {
                    var cell = _sheet.Xl.Cell(row, firstColumn + c + 1);
                    var value = table.Rows[r][c];
                    double number;
                    if (value is DateTime)
                    {
                        cell.Value = (DateTime)value;
                        cell.Style.NumberFormat.Format = dateFormatString;
                    }
                    else if (convertStringToNumber && value is string && double.TryParse((string)value, NumberStyles.Float, culture, out number))
                    {
                        cell.Value = number;
                    }
                    else
                    {
                        cell.Value = value == DBNull.Value ? Blank.Value : XLCellValue.FromObject(value, culture);
                    }
                }
            }
        }
    }

    public class Cell
    {
        private static readonly string[] Errors = { "#NULL!", "#DIV/0!", "#VALUE!", "#REF!", "#NAME?", "#NUM!", "#N/A" };

        private readonly Worksheet _sheet;

        internal Cell(Worksheet sheet, int row, int column)
        {
            _sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        internal IXLCell Xl => _sheet.Xl.Cell(Row + 1, Column + 1);

        /// <summary>
        /// The A1 name, e.g. "B3" for row 2, column 1.
        /// </summary>
        public string Name => CellsHelper.ColumnIndexToName(Column) + CellsHelper.RowIndexToName(Row);

        /// <summary>
        /// A formula cell gives its computed value; an error cell its text, e.g. "#N/A". A string
        /// that is an error's text sets that error, as it does when typed into a sheet.
        /// </summary>
        public object Value
        {
            get { return ToObject(Xl.Value); }
            set
            {
                var text = value as string;
                int error = text == null ? -1 : Array.IndexOf(Errors, text);
                Xl.Value = error >= 0 ? (XLError)error : value == null ? Blank.Value : XLCellValue.FromObject(value, _sheet.Workbook.Settings.CultureInfo);
            }
        }

        public CellValueType Type => (CellValueType)Xl.DataType;

        public bool IsFormula => Xl.HasFormula;

        /// <summary>
        /// The formula with its "=", or null when the cell holds none.
        /// </summary>
        public string Formula
        {
            get { return Xl.HasFormula ? "=" + Xl.FormulaA1 : null; }
            set { Xl.FormulaA1 = value.TrimStart('='); }
        }

        /// <summary>
        /// An empty formula clears the cell's content.
        /// </summary>
        public string R1C1Formula
        {
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    Xl.Clear(XLClearOptions.Contents);
                }
                else
                {
                    Xl.FormulaR1C1 = value.TrimStart('=');
                }
            }
        }

        public Style GetStyle() => Style.FromXl(Xl.Style);

        internal static object ToObject(XLCellValue value)
        {
            switch (value.Type)
            {
                case XLDataType.Blank: return null;
                case XLDataType.Boolean: return value.GetBoolean();
                case XLDataType.Number: return value.GetNumber();
                case XLDataType.DateTime: return value.GetDateTime();
                case XLDataType.TimeSpan: return value.GetTimeSpan();
                case XLDataType.Error: return Errors[(int)value.GetError()];
                default: return value.GetText();
            }
        }
    }

    /// <summary>
    /// A block of cells; enumerating it gives its cells row by row.
    /// </summary>
    public class Range : IEnumerable
    {
        internal Range(Worksheet sheet, int firstRow, int firstColumn, int rowCount, int columnCount)
        {
            Worksheet = sheet;
            FirstRow = firstRow;
            FirstColumn = firstColumn;
            RowCount = rowCount;
            ColumnCount = columnCount;
        }

        public Worksheet Worksheet { get; }

        public int FirstRow { get; }

        public int FirstColumn { get; }

        public int RowCount { get; }

        public int ColumnCount { get; }

        internal IXLRange Xl => Worksheet.Xl.Range(FirstRow + 1, FirstColumn + 1, FirstRow + RowCount, FirstColumn + ColumnCount);

        /// <summary>
        /// One value for a one-cell range, otherwise an object[rows, columns] from 0.
        /// </summary>
        public object Value
        {
            get
            {
                if (RowCount == 1 && ColumnCount == 1)
                {
                    return Worksheet.Cells[FirstRow, FirstColumn].Value;
                }
                var values = new object[RowCount, ColumnCount];
                foreach (Cell cell in this)
                {
                    values[cell.Row - FirstRow, cell.Column - FirstColumn] = cell.Value;
                }
                return values;
            }
        }

        public IEnumerator GetEnumerator()
        {
            for (int r = FirstRow; r < FirstRow + RowCount; r++)
            {
                for (int c = FirstColumn; c < FirstColumn + ColumnCount; c++)
                {
                    yield return Worksheet.Cells[r, c];
                }
            }
        }

        /// <summary>
        /// Applies the parts of the style chosen in the flag to every cell.
        /// </summary>
        public void ApplyStyle(Style style, StyleFlag flag) => style.ApplyTo(Xl.Style, flag);

        /// <summary>
        /// Replaces the whole style of every cell, borders included.
        /// </summary>
        public void SetStyle(Style style)
        {
            Xl.Style = Worksheet.Workbook.Xl.Style;
            style.ApplyTo(Xl.Style, StyleFlag.All);
            foreach (BorderType type in Enum.GetValues(typeof(BorderType)))
            {
                var border = style.Borders[type];
                SetOutlineBorder(type, border.LineStyle, border.Color);
            }
        }

        public void Merge() => Xl.Merge();

        /// <summary>
        /// Sets one outer edge of the range: the top border of the first row's cells, and so on.
        /// An empty colour leaves the edge's colour as it is.
        /// </summary>
        public void SetOutlineBorder(BorderType type, CellBorderType lineStyle, System.Drawing.Color color)
        {
            bool rowEdge = type == BorderType.TopBorder || type == BorderType.BottomBorder;
            int fixedIndex = type == BorderType.TopBorder ? FirstRow : type == BorderType.BottomBorder ? FirstRow + RowCount - 1 :
                type == BorderType.LeftBorder ? FirstColumn : FirstColumn + ColumnCount - 1;
            for (int i = 0; i < (rowEdge ? ColumnCount : RowCount); i++)
            {
                var cell = rowEdge ? Worksheet.Cells[fixedIndex, FirstColumn + i].Xl : Worksheet.Cells[FirstRow + i, fixedIndex].Xl;
                Border.Apply(cell.Style.Border, type, lineStyle, color);
            }
        }
    }
}
