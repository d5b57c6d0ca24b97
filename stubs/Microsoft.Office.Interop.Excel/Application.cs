// A stand-in for Excel's automation interface, written from the calls in src/.
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Application
    {
        Sheets Worksheets { get; }

        Sheets Sheets { get; }
    }

    /// <summary>
    /// The Excel host: a caller creates it and hands it to InteropWorkbook.Create. Workbooks,
    /// sheets and cells live in ClosedXML workbooks; there is no window or screen.
    /// </summary>
    public class Application : _Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
            ScreenUpdating = true;
        }

        public Workbooks Workbooks { get; private set; }

        public Workbook ActiveWorkbook { get; internal set; }

        public Sheets Worksheets { get { return ActiveWorkbook.Worksheets; } }

        public Sheets Sheets { get { return ActiveWorkbook.Worksheets; } }

        /// <summary>
        /// The window of the active workbook, showing its active sheet; null with no workbook open.
        /// </summary>
        public Window ActiveWindow { get { return ActiveWorkbook == null ? null : new Window(ActiveWorkbook.ActiveSheet); } }

        public RangeIndexer Range { get { return new RangeIndexer(); } }

        public bool ScreenUpdating { get; set; }

        public bool UserControl { set { } }

        public bool Visible { set { } }

        public bool DisplayAlerts { set { } }

        public void Quit()
        {
            foreach (var workbook in Workbooks.All.ToList())
            {
                workbook.Close(false);
            }
        }
    }

    /// <summary>
    /// Stands for Excel's Application.Range[Cell1, Cell2], an indexed property that C# cannot declare:
    /// the rectangle between two cells of one sheet.
    /// </summary>
    public class RangeIndexer
    {
        public Range this[object Cell1, object Cell2] { get { return ((Range)Cell1).get_Range(Cell1, Cell2); } }
    }

    public class Workbooks
    {
        private readonly Application _application;
        internal readonly List<Workbook> All = new List<Workbook>();

        internal Workbooks(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// A new workbook with one sheet, Sheet1; it becomes the active workbook.
        /// </summary>
        public Workbook Add(object Template)
        {
            var xl = new XLWorkbook();
            xl.Worksheets.Add("Sheet1");
            return Activate(new Workbook(_application, xl));
        }

        /// <summary>
        /// Reads an .xlsx file; the optional arguments that src/ passes as Missing are not used.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            var workbook = new Workbook(_application, new XLWorkbook(Filename));
            SheetProperties.Read(Filename, workbook);
            return Activate(workbook);
        }

        internal void Remove(Workbook workbook)
        {
            All.Remove(workbook);
            if (_application.ActiveWorkbook == workbook)
            {
                _application.ActiveWorkbook = All.LastOrDefault();
            }
        }

        private Workbook Activate(Workbook workbook)
        {
            All.Add(workbook);
            _application.ActiveWorkbook = workbook;
            return workbook;
        }
    }

    /// <summary>
    /// A workbook window: its split applies to the sheet it shows. Only frozen panes are saved, as
    /// ClosedXML keeps no plain split.
    /// </summary>
    public class Window
    {
        private readonly Worksheet _sheet;

        internal Window(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public int SplitRow { set { _sheet.SplitRow = value; } }

        public int SplitColumn { set { _sheet.SplitColumn = value; } }

        public bool FreezePanes
        {
            set
            {
                _sheet.Xl.SheetView.SplitRow = value ? _sheet.SplitRow : 0;
                _sheet.Xl.SheetView.SplitColumn = value ? _sheet.SplitColumn : 0;
            }
        }
    }
}
