/*
 * Treats a Word table as a worksheet. The constructor starts a table on the DocumentBuilder, and
 * Dispose ends it and then runs the optional onEnd callback, so Dispose closes the table and
 * belongs at the end of the worksheet's use. Ranges, pictures and check boxes all work on that
 * same table. Pictures and check boxes are created on first use and then reused.
 */
using System;
using System.Data;
using System.Globalization;
using Aspose.Words;
using Aspose.Words.Tables;
using Board.Reporting.Excel;

namespace Board.Reporting.Word.Aspose.Worksheet
{
    internal class AsposeWorksheet : IWordWorksheet, IDisposable
    {
        private readonly CultureInfo _cultureInfo;
        private readonly DocumentBuilder _builder;
        private readonly Action _onEnd;
        private readonly Table _table;
        private IPictureCollection _pictures;
        private ICheckBoxCollection _checkBoxes;

        public string Name
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public ICustomPropertyCollection CustomProperties => throw new NotImplementedException();

        public IPictureCollection Pictures => _pictures ?? (_pictures = new AsposePictureCollection(this._builder, this._table));

        public ICheckBoxCollection CheckBoxes => this._checkBoxes ?? (this._checkBoxes = new AsposeCheckBoxCollection(this._builder, this._table));

        /// <summary>
        /// Each access yields a new whole-table range with zero extent.
        /// </summary>
        public IRange Range => new AsposeRange(this, this._builder, this._table, this._cultureInfo);
        public IRange Cells => new AsposeRange(this, this._builder, this._table, this._cultureInfo);
        public WordWorksheetFitMode FitMode
        {
            set => this._table.AutoFit(AsposeWordConverters.WordWorksheetFitMode.ToSpecific(value));
        }

        internal AsposeWorksheet(CultureInfo cultureInfo, DocumentBuilder builder, Action onEnd = null)
        {
            _cultureInfo = cultureInfo;
            _builder = builder;
            _onEnd = onEnd;
            _table = builder.StartTable();
        }

        public void Import(DataTable data, string dateFormatString)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Marks the first row rows as heading rows, which Word repeats at the top of each page;
        /// column is only passed to UpdateSize.
        /// </summary>
        public void FreezePanes(int row, int column)
        {
            this._table.UpdateSize(row, column);
            for (int i = 0; i <= row - 1; i++)
            {
                this._table.Rows[i].RowFormat.HeadingFormat = true;
            }
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// rowIndex and colIndex are 1-based, and the result covers exactly one cell.
        /// </summary>
        public IRange GetCell(int rowIndex, int colIndex)
        {
            return new AsposeRange(this, this._builder, this._table, rowIndex, colIndex, 1, 1, _cultureInfo);
        }

        public void Dispose()
        {
            _builder.EndTable();
            _onEnd?.Invoke();
        }
    }
}
