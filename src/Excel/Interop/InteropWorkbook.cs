using System;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using Board.Reporting.Pdf;
using Board.Reporting.Report;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
using XlFileFormat = Microsoft.Office.Interop.Excel.XlFileFormat;
using XlPageOrientation = Microsoft.Office.Interop.Excel.XlPageOrientation;
using XlPaperSize = Microsoft.Office.Interop.Excel.XlPaperSize;

namespace Board.Reporting.Excel.Interop {
    /// <summary>
    /// Contains the library's main functionality: methods for working with the Interop
    /// excel automation .NET wrapper.
    /// </summary>
    public class InteropWorkbook : IWorkbook, IApplicationGetter, IDisposable {
        #region Public Properties

        public IApplication Application {
            get { return new InteropApplication(_workbook.Application); }
        }

        public IWorksheetCollection Worksheets {
            // Built from the application instance, so the collection covers the application's
            // sheets, not only this workbook's.
            get { return new InteropWorksheetCollection(_excelInstance); }
        }

        public ICustomDocumentPropertyCollection CustomDocumentProperties {
            get { return new InteropCustomDocumentPropertyCollection(_workbook); }
        }

        public INameCollection Names {
            get { return new InteropNameCollection(_workbook.Names); }
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Only reachable through Create, which ensures the application, workbook and sheets are
        /// set.
        /// </summary>
        private InteropWorkbook(bool closeOnExit, bool excelIstanceHasBeenProvided, object excelInstance, Workbook workbook, Sheets sheets) {
            _closeOnExit = closeOnExit;
            _excelIstanceHasBeenProvided = excelIstanceHasBeenProvided;
            _excelInstance = excelInstance;
            _workbook = workbook;
            _sheets = sheets;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="InteropWorkbook" /> class with no existing workbook
        /// loaded. This method can either take an existing instance of the underlying Excel automation
        /// object to reuse, otherwise it will create it's own.
        /// </summary>
        /// <param name="passedExcelInstance">(Optional) An existing Excel automation instace to use</param>
        /// <param name="visible">(Optional) True to create visible Excel application instance</param>
        /// <param name="displayAlerts">
        /// (Optional) True to display excel native alert messages (for close, SaveAs, etc)
        /// </param>
        /// <param name="closeOnExit">(Optional) True to close excel on exit</param>
        public static InteropWorkbook Create(object passedExcelInstance = null, bool visible = true, bool displayAlerts = true, bool closeOnExit = true) {
            // An instance supplied by the caller is owned by the caller: Dispose never quits it or
            // releases it.
            bool excelIstanceHasBeenProvided = passedExcelInstance != null;
            
            Application app;
            object excelInstance;

            // create the excel interop, this is basically a wrapper library for the
            // excel automation api
            if (excelIstanceHasBeenProvided) {
                app = (Application)passedExcelInstance;
                excelInstance = app;
            } else {
                // Starts Excel through COM from its class id.
                app = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excelInstance = app;
            }

            // UserControl set to true leaves Excel running when the last reference goes away, so
            // Dispose must quit or release it explicitly.
            app.UserControl = true;
            app.Visible = visible;
            app.DisplayAlerts = displayAlerts;

            // create an initial blank workbook
            Workbook workbook = app.Workbooks.Add(Type.Missing);
            Sheets sheets = app.Sheets;

            // hackish: activate the last sheet and then the first one
            ((Worksheet)app.Sheets[app.Sheets.Count]).Activate();
            ((Worksheet)app.Sheets[1]).Activate();

            // Stores the application's Sheets collection as it was when this object was created;
            // Load does not refresh it.
            return new InteropWorkbook(closeOnExit, excelIstanceHasBeenProvided, excelInstance, workbook, sheets);
        }
        #endregion

        #region Private Properties

        private readonly bool _closeOnExit;
        private readonly bool _excelIstanceHasBeenProvided;
        private object _excelInstance;
        private Workbook _workbook;
        private Sheets _sheets;
        #endregion

        #region Public Methods and Operators

        public IWorkbook Load(String path) {
            // Closes the current workbook without saving before opening another, discarding any
            // unsaved changes.
            if (_workbook != null)
                _workbook.Close(false);

            // Every optional Open argument is passed as Missing so Excel applies its own defaults.
            _workbook = ((Application)_excelInstance).Workbooks.Open(path, 
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, 
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, 
                Missing.Value, Missing.Value, Missing.Value, Missing.Value, 
                Missing.Value, Missing.Value);
            
            return this;
        }

        public void Save(String path) {
            object missing = Type.Missing;
            // Always saves as .xlsx whatever the path's extension; with DisplayAlerts on, Excel
            // may ask before overwriting an existing file.
            _workbook.SaveAs(path, XlFileFormat.xlOpenXMLWorkbook, missing, missing, missing, false, XlSaveAsAccessMode.xlNoChange,
                             missing, missing, missing, missing, missing);
        }
        
        public System.IO.Stream Save() {
            throw new NotSupportedException();
        }

        public Stream SaveToPdf(PaperReportSectionSettings settings, PdfWorkbookFitMode fitMode) {
            throw new NotSupportedException();
        }
        
        #endregion

        #region Overriden Methods

        public override string ToString() {
            return GetType().ToString();
        }

        #endregion
        #region DIspose

        public void Dispose() {
            // A second call finds everything released and set to null by the first.
            if (_workbook == null) {
                return;
            }
            // A provided application stays running and only the workbook is closed; an application
            // created here is quit.
            if (_closeOnExit) {
                if (_excelIstanceHasBeenProvided) {
                    _workbook.Close(false);
                } else {
                    var app = (Application)_excelInstance;
                    app.Quit();
                }
            }
            // Loops until the runtime callable wrapper's count reaches zero, so every reference
            // this process held is dropped and the Excel process can exit.
            while (Marshal.ReleaseComObject(_sheets) > 0) { }
            while (Marshal.ReleaseComObject(_workbook) > 0) { }
            // The caller's application is never released, so the caller can keep using it.
            if (!_excelIstanceHasBeenProvided) { 
                while (Marshal.ReleaseComObject(_excelInstance) > 0) { }
            }
            _workbook = null;
            _sheets = null;
            _excelInstance = null;
            // Collects any remaining RCWs that were never released explicitly, such as the
            // wrappers the property getters created.
            GC.Collect();
        }
        #endregion
    }
}
