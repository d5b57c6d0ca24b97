// Stand-in for Aspose.Cells written from the calls in src/: the workbook and its sheets, handed on to ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Aspose.Cells.Drawing;
using Aspose.Cells.Properties;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum SaveFormat { Xlsx }

    public enum BuiltinStyleType { Normal }

    public enum SheetType { Worksheet }

    /// <summary>
    /// No licence is ever accepted: SetLicense takes no file and no key, and stores nothing.
    /// </summary>
    public class License
    {
        public void SetLicense(string licenseName)
        {
        }
    }

    /// <summary>
    /// What ClosedXML does not keep stays here, on the one settings object of the workbook.
    /// </summary>
    public class WorkbookSettings
    {
        public CultureInfo CultureInfo { get; set; } = CultureInfo.CurrentCulture;
    }

    public class Workbook : IDisposable
    {
        internal XLWorkbook Xl { get; private set; }

        public WorksheetCollection Worksheets { get; private set; }

        public CustomDocumentPropertyCollection CustomDocumentProperties { get; private set; }

        public WorkbookSettings Settings { get; } = new WorkbookSettings();

        public bool IsLicensed => false;

        /// <summary>
        /// A new workbook has one sheet, Sheet1.
        /// </summary>
        public Workbook()
        {
            Xl = new XLWorkbook();
            Xl.AddWorksheet("Sheet1");
            Init();
        }

        public Workbook(string path)
        {
            var bytes = File.ReadAllBytes(path);
            Xl = new XLWorkbook(new MemoryStream(bytes));
            Init();
            Package.Read(new MemoryStream(bytes), this);
        }

        private void Init()
        {
            Worksheets = new WorksheetCollection(this);
            CustomDocumentProperties = new CustomDocumentPropertyCollection(Xl);
        }

        public Style DefaultStyle
        {
            get { return Style.FromXl(Xl.Style); }
            set
            {
                Xl.Style.Font.FontName = value.Font.Name;
                Xl.Style.Font.FontSize = value.Font.DoubleSize;
            }
        }

        public Style CreateBuiltinStyle(BuiltinStyleType type) => DefaultStyle;

        public Style CreateStyle() => DefaultStyle;

        public void Save(string path)
        {
            using (var buffer = new MemoryStream())
            {
                Save(buffer, SaveFormat.Xlsx);
                File.WriteAllBytes(path, buffer.ToArray());
            }
        }

        /// <summary>
        /// What the stand-in keeps on its own objects (conditional formats, property order, sheet
        /// properties) is written into the package as it is saved.
        /// </summary>
        public void Save(Stream stream, SaveFormat format)
        {
            foreach (Worksheet sheet in Worksheets)
            {
                sheet.ConditionalFormattings.WriteTo(sheet.Xl);
            }
            // ClosedXML keeps the stream it saved to as the source of its next save, so the
            // buffer is left open.
            var buffer = new MemoryStream();
            Xl.SaveAs(buffer);
            Package.Write(buffer, this);
            buffer.Position = 0;
            buffer.CopyTo(stream);
        }

        public void Save(Stream stream, PdfSaveOptions options) => PdfRenderer.Render(this, stream, options);

        public void Dispose() => Xl.Dispose();
    }

    /// <summary>
    /// Sheets in ClosedXML's order; each ClosedXML sheet has one wrapper for the workbook's life,
    /// so what is kept on the wrapper (check boxes, conditional formats) is found again.
    /// </summary>
    public class WorksheetCollection : IEnumerable<Worksheet>
    {
        private readonly Dictionary<IXLWorksheet, Worksheet> _sheets = new Dictionary<IXLWorksheet, Worksheet>();

        internal Workbook Workbook { get; }

        internal WorksheetCollection(Workbook workbook)
        {
            Workbook = workbook;
        }

        public NameCollection Names => _names ?? (_names = new NameCollection(Workbook));

        private NameCollection _names;

        public int Count => Workbook.Xl.Worksheets.Count;

        public Worksheet this[int index] => Get(Workbook.Xl.Worksheet(index + 1));

        /// <summary>
        /// The name is matched without regard to case; an unknown name gives null.
        /// </summary>
        public Worksheet this[string name]
        {
            get
            {
                var sheet = Workbook.Xl.Worksheets.FirstOrDefault(w => string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));
                return sheet == null ? null : Get(sheet);
            }
        }

        public Worksheet Add(string name) => Get(Workbook.Xl.AddWorksheet(name));

        public int Add(SheetType type) => Get(Workbook.Xl.AddWorksheet()).Index;

        public void RemoveAt(int index)
        {
            var sheet = Workbook.Xl.Worksheet(index + 1);
            _sheets.Remove(sheet);
            sheet.Delete();
        }

        internal Worksheet Get(IXLWorksheet sheet)
        {
            Worksheet result;
            if (!_sheets.TryGetValue(sheet, out result))
            {
                result = new Worksheet(this, sheet);
                _sheets.Add(sheet, result);
            }
            return result;
        }

        public IEnumerator<Worksheet> GetEnumerator() => Workbook.Xl.Worksheets.ToList().Select(Get).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class AutoFitterOptions
    {
        public bool IgnoreHidden { set { } }
    }

    public class Worksheet
    {
        internal IXLWorksheet Xl { get; }

        public Workbook Workbook { get; }

        public Cells Cells { get; }

        public PageSetup PageSetup { get; }

        public CustomPropertyCollection CustomProperties { get; } = new CustomPropertyCollection();

        public ConditionalFormattingCollection ConditionalFormattings { get; }

        public ValidationCollection Validations { get; }

        public PictureCollection Pictures { get; }

        public CheckBoxCollection CheckBoxes { get; } = new CheckBoxCollection();

        internal Worksheet(WorksheetCollection collection, IXLWorksheet sheet)
        {
            Xl = sheet;
            Workbook = collection.Workbook;
            Cells = new Cells(this);
            PageSetup = new PageSetup(sheet.PageSetup);
            ConditionalFormattings = new ConditionalFormattingCollection(this);
            Validations = new ValidationCollection(this);
            Pictures = new PictureCollection(this);
        }

        public int Index => Xl.Position - 1;

        public string Name
        {
            get { return Xl.Name; }
            set { Xl.Name = value; }
        }

        /// <summary>
        /// Evaluates a formula ("=..." or without the sign) on this sheet.
        /// </summary>
        public object CalculateFormula(string formula) => Cell.ToObject(Xl.Evaluate(formula.TrimStart('='), null));

        /// <summary>
        /// row and column are the first cell below and right of the frozen panes, 0-based, so
        /// they are also the counts of frozen rows and columns.
        /// </summary>
        public void FreezePanes(int row, int column, int freezedRows, int freezedColumns) => Xl.SheetView.Freeze(freezedRows, freezedColumns);

        public bool GetFreezedPanes(out int row, out int column, out int freezedRows, out int freezedColumns)
        {
            row = freezedRows = Xl.SheetView.SplitRow;
            column = freezedColumns = Xl.SheetView.SplitColumn;
            return row > 0 || column > 0;
        }

        public void AutoFitColumns(int firstColumn, int lastColumn, AutoFitterOptions options) => Xl.Columns(firstColumn + 1, lastColumn + 1).AdjustToContents();

        public void AutoFitRows(int firstRow, int lastRow, AutoFitterOptions options) => Xl.Rows(firstRow + 1, lastRow + 1).AdjustToContents();
    }

    public static class CellsHelper
    {
        /// <summary>
        /// 0 gives A, 25 Z, 26 AA.
        /// </summary>
        public static string ColumnIndexToName(int column) => XLHelper.GetColumnLetterFromNumber(column + 1);

        public static string RowIndexToName(int row) => (row + 1).ToString(CultureInfo.InvariantCulture);
    }
}
