// A stand-in for Excel's automation interface, written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;
using H = ClosedXML.Excel.XLAlignmentHorizontalValues;
using V = ClosedXML.Excel.XLAlignmentVerticalValues;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A rectangle of cells on one sheet, seen as cells, as rows (Rows, enumerated row by row) or as
    /// columns. Reads of a property that differs between the cells give null, as in Excel.
    /// </summary>
    public class Range : IEnumerable
    {
        private enum Kind
        {
            Cells,
            Rows,
            Columns
        }

        /// <summary>
        /// A read over a very large range (such as a whole sheet) looks at its first cells only.
        /// </summary>
        private const int ReadLimit = 100000;
        private readonly Kind _kind;
        internal readonly int R1, C1, R2, C2;

        internal Range(Worksheet sheet, int r1, int c1, int r2, int c2)
            : this(sheet, r1, c1, r2, c2, Kind.Cells)
        {
        }

        private Range(Worksheet sheet, int r1, int c1, int r2, int c2, Kind kind)
        {
            if (r1 < 1 || c1 < 1 || r2 > XLHelper.MaxRowNumber || c2 > XLHelper.MaxColumnNumber)
            {
                // The error Excel gives for a cell outside the sheet.
                throw new COMException("Exception from HRESULT: 0x800A03EC", unchecked((int)0x800A03EC));
            }
            Worksheet = sheet;
            R1 = r1;
            C1 = c1;
            R2 = r2;
            C2 = c2;
            _kind = kind;
        }

        internal IXLRange Xl { get { return Worksheet.Xl.Range(R1, C1, R2, C2); } }

        public Worksheet Worksheet { get; private set; }

        public Application Application { get { return Worksheet.Application; } }

        public int Row { get { return R1; } }

        public int Column { get { return C1; } }

        public Range Rows { get { return new Range(Worksheet, R1, C1, R2, C2, Kind.Rows); } }

        public Range Columns { get { return new Range(Worksheet, R1, C1, R2, C2, Kind.Columns); } }

        public Range Cells { get { return new Range(Worksheet, R1, C1, R2, C2); } }

        public Range EntireColumn { get { return new Range(Worksheet, 1, C1, XLHelper.MaxRowNumber, C2, Kind.Columns); } }

        /// <summary>
        /// Cells, rows or columns, by how the range is seen; too many cells overflow, as in Excel.
        /// </summary>
        public int Count
        {
            get
            {
                long rows = R2 - R1 + 1, columns = C2 - C1 + 1;
                return checked((int)(_kind == Kind.Rows ? rows : _kind == Kind.Columns ? columns : rows * columns));
            }
        }

        /// <summary>
        /// The cell at a 1-based row and column from the range's top left cell.
        /// </summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = R1 + Convert.ToInt32(RowIndex) - 1, column = C1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(Worksheet, row, column, row, column);
            }
        }

        /// <summary>
        /// The rectangle that spans both ranges on this range's sheet.
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            var a = (Range)Cell1;
            var b = Cell2 as Range ?? a;
            return new Range(Worksheet, Math.Min(a.R1, b.R1), Math.Min(a.C1, b.C1), Math.Max(a.R2, b.R2), Math.Max(a.C2, b.C2));
        }

        /// <summary>
        /// Column width in characters; null when the columns differ.
        /// </summary>
        public dynamic ColumnWidth
        {
            get { return Same(Enumerable.Range(C1, C2 - C1 + 1).Select(c => (object)Worksheet.Xl.Column(c).Width)); }
            set { Worksheet.Xl.Columns(C1, C2).Width = Convert.ToDouble(value); }
        }

        /// <summary>
        /// Row height in points; null when the rows differ.
        /// </summary>
        public dynamic RowHeight
        {
            get { return Same(Enumerable.Range(R1, Math.Min(R2 - R1 + 1, ReadLimit)).Select(r => (object)Worksheet.Xl.Row(r).Height)); }
            set { Worksheet.Xl.Rows(R1, R2).Height = Convert.ToDouble(value); }
        }

        public Font Font { get { return new Font(StylesRead, Xl.Style, Worksheet.Workbook.Xl); } }

        public Interior Interior { get { return new Interior(StylesRead, Xl.Style, Worksheet.Workbook.Xl); } }

        public Borders Borders { get { return new Borders(this); } }

        public object Locked
        {
            get { return Same(StylesRead().Select(s => (object)s.Protection.Locked)); }
            set { Xl.Style.Protection.Locked = Convert.ToBoolean(value); }
        }

        public object WrapText
        {
            get { return Same(StylesRead().Select(s => (object)s.Alignment.WrapText)); }
            set { Xl.Style.Alignment.WrapText = Convert.ToBoolean(value); }
        }

        public object HorizontalAlignment
        {
            get { return Same(StylesRead().Select(s => (object)Horizontal[s.Alignment.Horizontal])); }
            set { Xl.Style.Alignment.Horizontal = Horizontal.First(p => p.Value == Convert.ToInt32(value)).Key; }
        }

        public object VerticalAlignment
        {
            get { return Same(StylesRead().Select(s => (object)Vertical[s.Alignment.Vertical])); }
            set { Xl.Style.Alignment.Vertical = Vertical.First(p => p.Value == Convert.ToInt32(value)).Key; }
        }

        public FormatConditions FormatConditions { get { return new FormatConditions(this); } }

        public Validation Validation { get { return new Validation(this); } }

        /// <summary>
        /// The number format, General when none.
        /// </summary>
        public object NumberFormat
        {
            get
            {
                return Same(StylesRead().Select(s => (object)(s.NumberFormat.NumberFormatId == 0 && string.IsNullOrEmpty(s.NumberFormat.Format)
                    ? "General"
                    : s.NumberFormat.Format)));
            }
            set { Xl.Style.NumberFormat.Format = (string)value; }
        }

        /// <summary>
        /// Sets a value, a formula (text starting with '='), or clears with null or empty text. A
        /// 2-D array fills the range from its first element, cells past its end get #N/A; one value
        /// fills every cell, a formula adjusted to each cell as Excel does.
        /// </summary>
        public object Value2
        {
            set
            {
                var array = value as object[,];
                var sheet = Worksheet.Xl;
                string formula = null;
                for (var r = R1; r <= R2; r++)
                {
                    for (var c = C1; c <= C2; c++)
                    {
                        var cell = sheet.Cell(r, c);
                        if (array != null)
                        {
                            int i = array.GetLowerBound(0) + r - R1, j = array.GetLowerBound(1) + c - C1;
                            Put(cell, i <= array.GetUpperBound(0) && j <= array.GetUpperBound(1) ? array.GetValue(i, j) : XLError.NoValueAvailable);
                        }
                        else if (formula != null)
                        {
                            cell.FormulaR1C1 = formula;
                        }
                        else
                        {
                            Put(cell, value);
                            formula = cell.HasFormula ? cell.FormulaR1C1 : null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One cell gives its value, several a 1-based object[,]. Formulas give their results, dates
        /// come as DateTime and errors as Excel's error numbers (#N/A is -2146826246).
        /// </summary>
        public object Value
        {
            get
            {
                if (R1 == R2 && C1 == C2)
                {
                    return Read(Worksheet.Xl.Cell(R1, C1));
                }
                var result = (object[,])Array.CreateInstance(typeof(object), new[] { R2 - R1 + 1, C2 - C1 + 1 }, new[] { 1, 1 });
                for (var r = R1; r <= R2; r++)
                {
                    for (var c = C1; c <= C2; c++)
                    {
                        result[r - R1 + 1, c - C1 + 1] = Read(Worksheet.Xl.Cell(r, c));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Hides (or shows) the range's rows; src/ hides the rows of a range one at a time.
        /// </summary>
        public object Hidden
        {
            set
            {
                var rows = Worksheet.Xl.Rows(R1, R2);
                if (Convert.ToBoolean(value))
                {
                    rows.Hide();
                }
                else
                {
                    rows.Unhide();
                }
            }
        }

        /// <summary>
        /// Fits the width of the columns to their contents (src/ fits whole columns).
        /// </summary>
        public void AutoFit()
        {
            Worksheet.Xl.Columns(C1, C2).AdjustToContents();
        }

        public void Merge()
        {
            Xl.Merge();
        }

        public void ClearFormats()
        {
            Xl.Clear(XLClearOptions.AllFormats);
        }

        public void Clear()
        {
            Xl.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            for (var r = R1; r <= (_kind == Kind.Columns ? R1 : R2); r++)
            {
                for (var c = C1; c <= (_kind == Kind.Rows ? C1 : C2); c++)
                {
                    yield return _kind == Kind.Rows ? new Range(Worksheet, r, C1, r, C2, Kind.Rows)
                        : _kind == Kind.Columns ? new Range(Worksheet, R1, c, R2, c, Kind.Columns)
                        : new Range(Worksheet, r, c, r, c);
                }
            }
        }

        /// <summary>
        /// The styles of the cells to read from: all of them, or the first for a very large range.
        /// </summary>
        internal IEnumerable<IXLStyle> StylesRead()
        {
            var cells = (long)(R2 - R1 + 1) * (C2 - C1 + 1) <= ReadLimit ? Xl.Cells() : (IEnumerable<IXLCell>)new[] { Xl.FirstCell() };
            return cells.Select(c => c.Style);
        }

        /// <summary>
        /// The value that every item has, or null when they differ (or there are none).
        /// </summary>
        internal static object Same(IEnumerable<object> values)
        {
            var distinct = values.Distinct().Take(2).ToList();
            return distinct.Count == 1 ? distinct[0] : null;
        }

        private static readonly Dictionary<H, int> Horizontal = new Dictionary<H, int>
        {
            { H.General, 1 },
            { H.Left, (int)Constants.xlLeft },
            { H.Center, (int)Constants.xlCenter },
            { H.Right, (int)Constants.xlRight },
            { H.Fill, 5 },
            { H.Justify, -4130 },
            { H.CenterContinuous, 7 },
            { H.Distributed, -4117 }
        };

        private static readonly Dictionary<V, int> Vertical = new Dictionary<V, int>
        {
            { V.Top, (int)Constants.xlTop },
            { V.Center, (int)Constants.xlCenter },
            { V.Bottom, (int)Constants.xlBottom },
            { V.Justify, -4130 },
            { V.Distributed, -4117 }
        };

        private static void Put(IXLCell cell, object value)
        {
            var text = value as string;
            if (text != null && text.Length > 1 && text[0] == '=')
            {
                cell.FormulaA1 = text.Substring(1);
            }
            else if (value is XLError)
            {
                cell.Value = (XLError)value;
            }
            else
            {
                cell.Value = value == null || text == string.Empty ? Blank.Value : XLCellValue.FromObject(value, CultureInfo.InvariantCulture);
            }
        }

        private static object Read(IXLCell cell)
        {
            var value = cell.Value;
            switch (value.Type)
            {
                case XLDataType.Blank:
                    return null;
                case XLDataType.Boolean:
                    return value.GetBoolean();
                case XLDataType.Text:
                    return value.GetText();
                case XLDataType.DateTime:
                    return value.GetDateTime();
                case XLDataType.Error:
                    // Excel gives an error as the number 0x800A0000 plus its code: #N/A is 2042.
                    return unchecked((int)0x800A0000) + ErrorCodes[value.GetError()];
                default:
                    return value.GetUnifiedNumber();
            }
        }

        private static readonly Dictionary<XLError, int> ErrorCodes = new Dictionary<XLError, int>
        {
            { XLError.NullValue, 2000 },
            { XLError.DivisionByZero, 2007 },
            { XLError.IncompatibleValue, 2015 },
            { XLError.CellReference, 2023 },
            { XLError.NameNotRecognized, 2029 },
            { XLError.NumberInvalid, 2036 },
            { XLError.NoValueAvailable, 2042 }
        };
    }

    public class Validation
    {
        private readonly Range _range;

        internal Validation(Range range)
        {
            _range = range;
        }

        /// <summary>
        /// Removes data validation from the range's cells.
        /// </summary>
        public void Delete()
        {
            _range.Xl.Clear(XLClearOptions.DataValidation);
            // ClosedXML keeps a validation left with no cells, and would write it with an empty sqref.
            _range.Worksheet.Xl.DataValidations.Delete(v => !v.Ranges.Any());
        }
    }
}
