/*
 * Exposes a rectangular block of cells in a Word table being built with a DocumentBuilder, through
 * the spreadsheet-style IRange interface. A range stores its 1-based first row and column plus its
 * row and column counts. Setters walk the covered cells through ApplyActionOnRows and
 * ApplyActionOnCells, converting pixels to points wherever sizes are set. Value and NumberFormat
 * share state, so the last value written is re-rendered whenever the format changes. HideRows sets
 * a flag that later height changes respect.
 */
using System;
using System.Globalization;
using Aspose.Words;
using Aspose.Words.Tables;
using Board.Reporting.Excel;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeRange : IRange
    {
        /// <summary>
        /// A number format containing this character is treated as text: the character is replaced
        /// by the value instead of formatting it as a number.
        /// </summary>
        private const string StringNumberFormatPlaceholder = "@";
        private readonly AsposeWorksheet _worksheet;
        private readonly CultureInfo _cultureInfo;
        private readonly DocumentBuilder _builder;
        private readonly Table _table;
        private readonly AsposeRangeFontStyle _fontBuilder;
        /// <summary>
        /// Last value assigned, kept so that a later NumberFormat change can rewrite the cells.
        /// </summary>
        private object _originValue;
        private string _numberFormat;
        private bool _hideRows;

        public IApplication Application => new AsposeApplication();

        public int Sheet => throw new NotImplementedException();
        public IWorksheet Worksheet => _worksheet;
        public int Row { get; }
        public int Column { get; }

        public int RowsCount { get; }
        public IRange Rows => throw new NotImplementedException();

        public int ColumnsCount { get; }
        public IRange Columns => throw new NotImplementedException();

        public int Count => throw new NotImplementedException();

        public int Width
        {
            // Reads only the range's first cell, converted from points to pixels, while the setter
            // applies the width to every cell in the range.
            get => (int)ConvertUtil.PointToPixel(_table.Rows[Row - 1].Cells[Column - 1].CellFormat.Width);
            set => ApplyActionOnCells((row, column, cell) => { cell.CellFormat.Width = ConvertUtil.PixelToPoint(value); });
        }

        public int Height
        {
            get => (int)ConvertUtil.PointToPixel(_table.Rows[Row - 1].RowFormat.Height);
            set
            {
                // Hidden rows keep their exact tiny height; without this check a later height
                // change would make them visible again.
                if (_hideRows)
                    return;
                ApplyActionOnRows((i, row) =>
                {
                    // AtLeast lets a row grow taller than the given height when its content needs
                    // more room.
                    row.RowFormat.HeightRule = HeightRule.AtLeast;
                    row.RowFormat.Height = ConvertUtil.PixelToPoint(value);
                });
            }
        }

        public IFontStyle Font => this._fontBuilder;

        public IStyle Interior
        {
            get => new AsposeRangeInteriorStyle(this);
        }

        public IBorderCollection Borders
        {
            get => new AsposeBorderCollection(this);
        }

        public bool Locked
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public bool WrapText
        {
            get => throw new NotImplementedException();
            set => ApplyActionOnCells((row, column, cell) => { cell.CellFormat.WrapText = value; });
        }

        public HorizontalAlignment HorizontalAlignment
        {
            get => throw new NotImplementedException();
            set => ApplyActionOnCells((row, column, cell) =>
            {
                cell.LastParagraph.ParagraphFormat.Alignment = AsposeWordConverters.HorizontalAlignment.ToSpecific(value);
            });
        }

        public VerticalAlignment VerticalAlignment
        {
            get => throw new NotImplementedException();
            set => ApplyActionOnCells((row, column, cell) =>
            {
                cell.CellFormat.VerticalAlignment = AsposeWordConverters.VerticalAlignment.ToSpecific(value);
            });
        }

        public IFormatConditionCollection FormatConditions => throw new NotImplementedException();

        public IValidationCollection Validation => throw new NotImplementedException();

        public string NumberFormat
        {
            get => throw new NotImplementedException();
            set
            {
                // Setting the format re-runs the Value setter with the stored value, so value and
                // format may be assigned in either order.
                _numberFormat = value;
                Value = _originValue;
            }
        }

        public object Value
        {
            get => throw new NotImplementedException();
            set
            {
                _originValue = value;
                // Nothing is written while the format is empty or the value is null or has empty
                // text, but the value is still stored for a later format.
                if (string.IsNullOrEmpty(_numberFormat) || string.IsNullOrEmpty(_originValue?.ToString()))
                    return;
                ApplyActionOnCells((row, column, cell) =>
                {
                    // With "@" in the format, the value replaces it and quote marks are removed,
                    // so "@ pcs" with 42 gives "42 pcs". A format without "@" combined with a
                    // non-numeric value leaves the cell text empty.
                    var formattedValue = string.Empty;
                    // Numeric text under a format without "@" is formatted as a number with the range
                    // culture; "1234.5" with "0.00" gives "1234.50".
                    if (!_numberFormat.Contains(StringNumberFormatPlaceholder) && double.TryParse(_originValue.ToString(), out var currentValue))
                        formattedValue = currentValue.ToString(_numberFormat, _cultureInfo);
                    else if (_numberFormat.Contains(StringNumberFormatPlaceholder))
                        formattedValue = _numberFormat.Replace(StringNumberFormatPlaceholder, _originValue.ToString()).Replace("\"", string.Empty);
                    // Text goes into the first run of the cell's last paragraph, and a run is
                    // created if none exists; any further runs are left as they are.
                    if (cell.LastParagraph.Runs.Count == 0)
                        cell.LastParagraph.Runs.Add(new Run(this._builder.Document));
                    cell.LastParagraph.Runs[0].Text = formattedValue;
                    // Runs once for each cell written, after that cell's text has been replaced.
                    this._fontBuilder.Apply();
                });
            }
        }

        public IRange Range => throw new NotImplementedException();

        public IRange Cells => throw new NotImplementedException();

        public IRange this[IRange startCell, IRange endCell]
        {
            get
            {
                // startCell and endCell are read relative to this range and may be given in any
                // corner order. For a range at row 3, column 2, cells (2,3) and (1,1) give rows 3
                // to 4 and columns 2 to 4, a 2 by 3 range.
                var firstRow = Math.Min(startCell.Row, endCell.Row) - 1 + Row;
                var firstColumn = Math.Min(startCell.Column, endCell.Column) - 1 + Column;
                var lastRow = Math.Max(startCell.Row, endCell.Row) - 1 + Row;
                var lastColumn = Math.Max(startCell.Column, endCell.Column) - 1 + Column;
                return new AsposeRange(this._worksheet, this._builder, this._table, firstRow, firstColumn, lastRow - firstRow + 1,
                    lastColumn - firstColumn + 1, this._cultureInfo);
            }
        }

        /// <summary>
        /// Whole-table range: it starts at row 1, column 1 with zero rows and columns, so the row
        /// and cell loops visit nothing.
        /// </summary>
        internal AsposeRange(AsposeWorksheet worksheet, DocumentBuilder builder, Table table, CultureInfo cultureInfo = null) : this(worksheet, builder, table, 1, 1, 0, 0, cultureInfo)
        {
        }

        public AsposeRange(AsposeWorksheet worksheet, DocumentBuilder builder, Table table, int firstRow, int firstColumn, int totalRows,
            int totalColumns, CultureInfo cultureInfo = null)
        {
            _worksheet = worksheet;
            _cultureInfo = cultureInfo;
            // Starting with "@" makes a value assigned before any NumberFormat appear as its plain
            // text.
            _numberFormat = StringNumberFormatPlaceholder;
            _builder = builder;
            _table = table;
            Row = firstRow;
            Column = firstColumn;
            RowsCount = totalRows;
            ColumnsCount = totalColumns;
            // Passes the last row and column the range covers: a single cell at (2,3) passes
            // (2,3), and the whole-table range passes (0,0).
            this._table.UpdateSize(Row + RowsCount - 1, Column + ColumnsCount - 1);
            _fontBuilder = new AsposeRangeFontStyle(this);
        }

        public IRange GetCell(int rowIndex, int colIndex)
        {
            throw new NotImplementedException();
        }

        public object[,] GetValue()
        {
            throw new NotImplementedException();
        }

        public void Autofit(bool rows = true, bool columns = true)
        {
            if (rows && !_hideRows)
            {
                for (int i = Row; i < Row + RowsCount; i++)
                {
                    this._table.Rows[i - 1].RowFormat.HeightRule = HeightRule.Auto;
                }
            }
            if (columns)
            {
                // Column fitting sets an automatic preferred width on each cell of the range, row
                // by row.
                for (int i = Row; i < Row + RowsCount; i++)
                {
                    for (int j = Column; j < Column + ColumnsCount; j++)
                    {
                        this._table.Rows[i - 1].Cells[j - 1].CellFormat.PreferredWidth = PreferredWidth.Auto;
                    }
                }
            }
        }

        public void Merge()
        {
            ApplyActionOnCells((row, column, cell) =>
            {
                // The indices passed here are 0-based, hence the -1. The range's first column and
                // first row start the merge and every other cell continues the one before it, so
                // the block merges horizontally and vertically from its top-left cell.
                cell.CellFormat.HorizontalMerge = column == Column - 1 ? CellMerge.First : CellMerge.Previous;
                cell.CellFormat.VerticalMerge = row == Row - 1 ? CellMerge.First : CellMerge.Previous;
            });
        }

        public void ClearFormats()
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public void HideRows()
        {
            // The flag is set first so that later Height and Autofit calls leave these rows alone.
            _hideRows = true;
            ApplyActionOnRows((i, row) =>
            {
                // A range that reaches the table's last row cannot be hidden and throws.
                if (i == _table.Rows.Count - 1)
                    throw new NotImplementedException();
                foreach (Cell cell in row.Cells)
                    cell.CellFormat.Borders.LineStyle = LineStyle.None;
                // Rows are fixed at 0.1 pixel, converted to points, with their borders removed so
                // they take almost no visible space.
                row.RowFormat.HeightRule = HeightRule.Exactly;
                row.RowFormat.Height = ConvertUtil.PixelToPoint(0.1d);
            });
        }

        internal void ApplyActionOnRows(Action<int, Row> action)
        {
            // Runs over 0-based row indices from Row - 1 to Row + RowsCount - 2; Row 2 with
            // RowsCount 3 visits indices 1, 2 and 3.
            for (int i = Row - 1; i < Row + RowsCount - 1; i++)
                action(i, _table.Rows[i]);
        }

        internal void ApplyActionOnCells(Action<int, int, Cell> action)
        {
            ApplyActionOnRows((i, row) =>
            {
                for (int j = Column - 1; j < Column + ColumnsCount - 1; j++)
                {
                    var cell = _table.Rows[i].Cells[j];
                    // A cell without a paragraph gets an empty one, so actions can use
                    // LastParagraph without a null check.
                    if (cell.LastParagraph == null)
                        cell.Paragraphs.Add(new Paragraph(this._builder.Document));
                    action(i, j, cell);
                }
            });
        }
    }
}
