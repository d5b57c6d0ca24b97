// A stand-in for Excel's automation interface, written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        object CustomDocumentProperties { get; }
    }

    /// <summary>
    /// A workbook over a ClosedXML workbook. Each ClosedXML sheet has one Worksheet object, so the
    /// same sheet reached twice is the same object, as with Excel's COM objects.
    /// </summary>
    public class Workbook : _Workbook
    {
        private readonly Dictionary<IXLWorksheet, Worksheet> _sheets = new Dictionary<IXLWorksheet, Worksheet>();
        private readonly DocumentProperties _properties;
        internal readonly XLWorkbook Xl;
        internal Worksheet ActiveSheet;
        private MemoryStream _saved;

        internal Workbook(Application application, XLWorkbook xl)
        {
            Application = application;
            Xl = xl;
            _properties = new DocumentProperties(xl);
            ActiveSheet = Wrap(xl.Worksheets.FirstOrDefault(s => s.TabActive) ?? xl.Worksheet(1));
        }

        public Application Application { get; private set; }

        public Sheets Worksheets { get { return new Sheets(this); } }

        public Names Names { get { return new Names(this); } }

        public object CustomDocumentProperties { get { return _properties; } }

        public IconSets IconSets { get { return new IconSets(); } }

        /// <summary>
        /// Writes the workbook as .xlsx (the only format src/ asks for) to the given path, whatever
        /// its extension; the other arguments are not used.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            _properties.Store();
            // ClosedXML reads a loaded workbook's own file while saving, so that file may be the target.
            // It also reads the stream it last saved to on the next save, so that stream stays open.
            _saved = new MemoryStream();
            Xl.SaveAs(_saved);
            SheetProperties.Write(_saved, this);
            _properties.Write(_saved);
            File.WriteAllBytes((string)Filename, _saved.ToArray());
        }

        /// <summary>
        /// Closes without saving, as src/ asks; the workbook leaves the application's workbooks.
        /// </summary>
        public void Close(object SaveChanges)
        {
            Application.Workbooks.Remove(this);
            Xl.Dispose();
        }

        internal Worksheet Wrap(IXLWorksheet xl)
        {
            Worksheet sheet;
            if (!_sheets.TryGetValue(xl, out sheet))
            {
                sheet = new Worksheet(this, xl);
                _sheets.Add(xl, sheet);
            }
            return sheet;
        }

        internal Range RangeOf(IXLRangeBase xl)
        {
            var address = xl.RangeAddress;
            return new Range(Wrap(address.Worksheet), address.FirstAddress.RowNumber, address.FirstAddress.ColumnNumber,
                address.LastAddress.RowNumber, address.LastAddress.ColumnNumber);
        }
    }

    /// <summary>
    /// The sheets of a workbook in their order; indexes are 1-based and names match ignoring case.
    /// </summary>
    public class Sheets : IEnumerable
    {
        private readonly Workbook _workbook;

        internal Sheets(Workbook workbook)
        {
            _workbook = workbook;
        }

        public int Count { get { return _workbook.Xl.Worksheets.Count; } }

        public dynamic this[object Index]
        {
            get
            {
                var name = Index as string;
                var sheet = name != null
                    ? All.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
                    : All.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
                if (sheet == null)
                {
                    // DISP_E_BADINDEX, as Excel answers for a sheet that does not exist.
                    throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                }
                return sheet;
            }
        }

        private IEnumerable<Worksheet> All
        {
            get { return _workbook.Xl.Worksheets.OrderBy(s => s.Position).Select(_workbook.Wrap); }
        }

        /// <summary>
        /// Adds one worksheet, named SheetN, after After, as src/ asks; it becomes the active sheet.
        /// </summary>
        public dynamic Add(object Before, object After, object Count, object Type)
        {
            var number = this.Count + 1;
            while (_workbook.Xl.Worksheets.Contains("Sheet" + number))
            {
                number++;
            }
            var sheet = _workbook.Wrap(_workbook.Xl.Worksheets.Add("Sheet" + number, ((Worksheet)After).Index + 1));
            sheet.Activate();
            return sheet;
        }

        public IEnumerator GetEnumerator()
        {
            return All.ToList().GetEnumerator();
        }
    }

    public class Names : IEnumerable
    {
        private readonly Workbook _workbook;

        internal Names(Workbook workbook)
        {
            _workbook = workbook;
        }

        public Application Application { get { return _workbook.Application; } }

        public int Count { get { return _workbook.Xl.DefinedNames.Count(); } }

        public Name Add(string Name, object RefersTo)
        {
            return new DefinedName(_workbook, _workbook.Xl.DefinedNames.Add(Name, ((Range)RefersTo).Xl));
        }

        public IEnumerator GetEnumerator()
        {
            return _workbook.Xl.DefinedNames.Select(n => (Name)new DefinedName(_workbook, n)).ToList().GetEnumerator();
        }
    }

    public interface _Name
    {
        string Name { get; }

        string Value { get; }

        Range RefersToRange { get; }

        void Delete();
    }

    /// <summary>
    /// An interface, as in Excel, since a class cannot have a member named as itself.
    /// </summary>
    public interface Name : _Name
    {
    }

    internal class DefinedName : Name
    {
        private readonly Workbook _workbook;
        private readonly IXLDefinedName _xl;

        internal DefinedName(Workbook workbook, IXLDefinedName xl)
        {
            _workbook = workbook;
            _xl = xl;
        }

        public string Name { get { return _xl.Name; } }

        public string Value { get { return "=" + _xl.RefersTo; } }

        public Range RefersToRange { get { return _workbook.RangeOf(_xl.Ranges.First()); } }

        public void Delete()
        {
            _xl.Delete();
        }
    }

    public class IconSets
    {
        internal IconSets()
        {
        }

        public IconSet this[object Index] { get { return new IconSet(Convert.ToInt32(Index)); } }
    }

    /// <summary>
    /// An icon set; its Id is the XlIconSet number.
    /// </summary>
    public class IconSet
    {
        internal IconSet(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
    }
}
