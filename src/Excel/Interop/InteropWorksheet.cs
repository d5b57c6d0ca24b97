/*
 * Wraps an Excel interop worksheet behind IWorksheet, exposing its name, custom properties, cells,
 * pane freezing and deletion. Range and Cells both return the sheet's full cell grid, and GetCell
 * indexes it in 1-based sheet coordinates. Pictures, check boxes and data-table import throw
 * NotSupportedException.
 */
using System.Data;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop {
    internal class InteropWorksheet : BaseWrapper<_Worksheet>, IWorksheet, ICellsRetriever {
        #region Public Properties

        public string Name {
            get { return Data.Name; }
            set { Data.Name = value; }
        }

        public ICustomPropertyCollection CustomProperties {
            get { return new InteropCustomPropertyCollection(Data); }
        }

        public IPictureCollection Pictures {
            get { throw new System.NotSupportedException(); }
        }

        public ICheckBoxCollection CheckBoxes {
            get {  throw new System.NotSupportedException(); }
        }
        
        /// <summary>
        /// Same as Cells: the whole sheet's cells, so indexes on it are sheet coordinates.
        /// </summary>
        public IRange Range {
            get { return new InteropRange(Data.Cells); }
        }

        public IRange Cells {
            get { return new InteropRange(Data.Cells); }
        }
        #endregion
        #region Constructors and Destructors

        internal InteropWorksheet(_Worksheet data) : base(data) { }

        #endregion
        #region Public Methods

        public void Import(DataTable data, string dateFormatString) {
            throw new System.NotSupportedException();
        }

        public void FreezePanes(int row, int column) {
            // The window shows the active sheet, so this sheet is activated before it is split and
            // frozen.
            Data.Activate();
            // ReSharper disable PossibleNullReferenceException
            Data.Application.ActiveWindow.SplitRow = row;
            Data.Application.ActiveWindow.SplitColumn = column;
            Data.Application.ActiveWindow.FreezePanes = true;
            // ReSharper restore PossibleNullReferenceException
        }

        public void Delete() {
            Data.Delete();
        }
        
        public IRange GetCell(int rowIndex, int colIndex) {
            return new InteropRange((Range)Data.Cells[rowIndex, colIndex]);
        }
        #endregion
    }
}
