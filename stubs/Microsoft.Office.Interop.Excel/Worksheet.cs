// A stand-in for Excel's automation interface, written from the calls in src/.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public interface _Worksheet
    {
        string Name { get; set; }

        Application Application { get; }

        Range Cells { get; }

        CustomProperties CustomProperties { get; }

        void Activate();

        void Delete();
    }

    public class Worksheet : _Worksheet
    {
        internal readonly Workbook Workbook;
        internal readonly IXLWorksheet Xl;
        internal readonly List<CustomProperty> Properties = new List<CustomProperty>();
        internal int SplitRow, SplitColumn;

        internal Worksheet(Workbook workbook, IXLWorksheet xl)
        {
            Workbook = workbook;
            Xl = xl;
        }

        public string Name { get { return Xl.Name; } set { Xl.Name = value; } }

        public int Index { get { return Xl.Position; } }

        public Application Application { get { return Workbook.Application; } }

        public Range Cells { get { return new Range(this, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); } }

        public CustomProperties CustomProperties { get { return new CustomProperties(this); } }

        public void Activate()
        {
            Workbook.ActiveSheet = this;
            Xl.SetTabActive();
        }

        /// <summary>
        /// Removes the sheet; like Excel, refuses to remove the only one. When the active sheet goes,
        /// the first sheet becomes active.
        /// </summary>
        public void Delete()
        {
            // This check counts every sheet, hidden ones included, whereas Excel refuses to delete
            // the last visible sheet even when hidden sheets remain.
            if (Workbook.Xl.Worksheets.Count == 1)
            {
                throw new COMException("A workbook must contain at least one visible worksheet.");
            }
            Xl.Delete();
            if (Workbook.ActiveSheet == this)
            {
                Workbook.Wrap(Workbook.Xl.Worksheets.First(s => s.Position == 1)).Activate();
            }
        }
    }

    /// <summary>
    /// A sheet's custom properties, in the order they were added; saved with the workbook.
    /// </summary>
    public class CustomProperties : IEnumerable
    {
        private readonly Worksheet _sheet;

        internal CustomProperties(Worksheet sheet)
        {
            _sheet = sheet;
        }

        public CustomProperty Add(string Name, object Value)
        {
            var property = new CustomProperty(_sheet, Name, Value);
            _sheet.Properties.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return _sheet.Properties.ToList().GetEnumerator();
        }
    }

    public class CustomProperty
    {
        private readonly Worksheet _sheet;

        internal CustomProperty(Worksheet sheet, string name, object value)
        {
            _sheet = sheet;
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Name and Value have private setters in this stub, while in Excel both can be set on a
        /// CustomProperty.
        /// </summary>
        public string Name { get; private set; }

        public object Value { get; private set; }

        public void Delete()
        {
            _sheet.Properties.Remove(this);
        }
    }
}
