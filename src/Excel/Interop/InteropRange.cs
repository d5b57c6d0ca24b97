/*
 * Wraps an Excel interop Range behind the library's IRange interface. Every property reads or
 * writes the COM range on each access, and sub-ranges, font, interior, borders, conditions and
 * validation come back as fresh wrappers, so nothing is cached. Alignment values pass through
 * InteropConverters to map between the library's enums and Excel constants. Cell lookups follow
 * Excel's 1-based indexing.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Border = Microsoft.Office.Interop.Excel.Border;
using Borders = Microsoft.Office.Interop.Excel.Borders;
using FormatConditions = Microsoft.Office.Interop.Excel.FormatConditions;
using Interior = Microsoft.Office.Interop.Excel.Interior;
using UnderlineStyle = Microsoft.Office.Interop.Excel.XlUnderlineStyle;

namespace Board.Reporting.Excel.Interop {
    internal class InteropRange : BaseWrapper<Range>, IRange, ICellsRetriever, IApplicationGetter {
        #region Public Properties

        public IApplication Application {
            get { return new InteropApplication(Data.Worksheet.Application); }
        }

        /// <summary>
        /// Index is the sheet's 1-based position in the workbook's tab order, so it changes when
        /// sheets are reordered or deleted.
        /// </summary>
        public int Sheet {
            get { return Data.Worksheet.Index; }
        }

        public IWorksheet Worksheet {
            get { return new InteropWorksheet(Data.Worksheet); }
        }

        /// <summary>
        /// Row and Column give the range's top-left cell, so B3:D5 reports Row 3 and Column 2.
        /// </summary>
        public int Row {
            get { return Data.Row; }
        }

        public int Column {
            get { return Data.Column; }
        }

        public IRange Rows {
            get { return new InteropRange(Data.Rows); }
        }

        public IRange Columns {
            get { return new InteropRange(Data.Columns); }
        }

        /// <summary>
        /// Counts the cells of the wrapped range; on the wrappers returned by Rows or Columns it
        /// counts rows or columns instead.
        /// </summary>
        public Int32 Count {
            get { return Data.Count; }
        }

        public int Width {
            // Excel reports a null ColumnWidth when the range's columns differ, which reads as 0;
            // otherwise the width is truncated, so 8.43 becomes 8.
            get { return Data.ColumnWidth == null ? 0 : (int)Data.ColumnWidth; }
            set { Data.ColumnWidth = value; }
        }

        public int Height {
            get { return Data.RowHeight == null ? 0 : (int)Data.RowHeight; }
            set { Data.RowHeight = value; }
        }

        public IFontStyle Font {
            get { return new InteropFontStyle(Data.Font); }
        }

        public IStyle Interior {
            get { return new InteropInteriorStyle(Data.Interior); }
        }

        public IBorderCollection Borders {
            get { return new InteropBorderCollection(Data.Borders); }
        }

        public bool Locked {
            get { return (bool)Data.Locked; }
            set { Data.Locked = value; }
        }

        public bool WrapText {
            get { return (bool)Data.WrapText; }
            set { Data.WrapText = value; }
        }

        public HorizontalAlignment HorizontalAlignment {
            get {
                // The COM value comes back boxed, so it is cast to int and then to Constants
                // before the converter maps it.
                return InteropConverters.HorizontalAlignment.ToGeneric((Constants)(int)Data.HorizontalAlignment);
            }
            set { Data.HorizontalAlignment = InteropConverters.HorizontalAlignment.ToSpecific(value); }
        }

        public VerticalAlignment VerticalAlignment {
            get { return InteropConverters.VerticalAlignment.ToGeneric((Constants)(int)Data.VerticalAlignment); }
            set { Data.VerticalAlignment = InteropConverters.VerticalAlignment.ToSpecific(value); }
        }

        public IFormatConditionCollection FormatConditions {
            get { return new InteropFormatConditionCollection(Data.FormatConditions, Data); }
        }

        public IValidationCollection Validation {
            get { return new InteropValidationCollection(Data.Validation); }
        }

        public string NumberFormat {
            // Reads and writes the invariant format, so a value read here round-trips through the
            // setter on any locale.
            get { return (string)Data.NumberFormat; }
            set { Data.NumberFormat = value; }
        }

        public object Value {
            // Writes through Value2, which stores dates and currency as plain numbers without the
            // conversion Value applies.
            set { Data.Value2 = value; }
        }
        #endregion
        #region Constructors and Destructors

        internal InteropRange(Range data) : base(data) { }

        #endregion
        #region Public Methods

        public IRange Range {
            get { return new InteropRange(Data); }
        }

        public IRange Cells {
            get { return new InteropRange(Data.Cells); }
        }
        
        /// <summary>
        /// Both corners are located by their own Row and Column on this range's worksheet, so the
        /// result does not depend on where this range starts.
        /// </summary>
        public IRange this[IRange startCell, IRange endCell] {
            get {
                Range startRange = Data.Worksheet.Cells[startCell.Row, startCell.Column];
                Range endRange = Data.Worksheet.Cells[endCell.Row, endCell.Column];
                return new InteropRange(Data.get_Range(startRange, endRange));
            }
        }

        public IRange GetCell(int rowIndex, int colIndex) {
            // Indexes relative to this range's top-left cell, starting at 1: on a range starting
            // at B3, GetCell(1, 1) is B3 and GetCell(2, 3) is D4.
            return new InteropRange((Range)Data.Cells[rowIndex, colIndex]);
        }
        
        public object[,] GetValue() {
            // For more than one cell Excel returns a 1-based object[,], which is passed back as
            // is.
            var value = Data.Value as object[,];
            if (value != null) return value;

            // handle a special case where only one cell is selected (this method returns
            // a single item or null and not an array)
            var result = (object[,])Array.CreateInstance(
                                        typeof(object),
                                        new[] {1, 1},
                                        new[] {1, 1});
            result[1, 1] = Data.Value;
            return result;
        }

        public void Autofit(bool rows = true, bool columns = true) {
            Data.EntireColumn.AutoFit();
        }

        public void Merge() {
            Data.Merge();
        }

        public void ClearFormats() {
            Data.ClearFormats();
        }

        public void Clear() {
            Data.Clear();
        }

        public void HideRows() {
            // Each item of Rows is one row of the range; hiding it hides that whole sheet row.
            foreach (Range row in Data.Rows)
                row.Hidden = true;
        }
        #endregion
    }
}
