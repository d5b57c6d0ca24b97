// Stand-in for Aspose.Cells written from the calls in src/: the workbook's defined names, held by ClosedXML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// A defined name; it reaches ClosedXML once it refers to something.
    /// </summary>
    public class Name
    {
        private readonly Workbook _workbook;
        private string _refersTo;

        internal Name(Workbook workbook, string text, string refersTo)
        {
            _workbook = workbook;
            Text = text;
            _refersTo = refersTo;
        }

        /// <summary>
        /// Text can only be read in this stub, unlike Aspose.Cells, where a name's Text can also be
        /// set.
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// The reference with its "=", e.g. ='Sales Data'!$B$2:$D$10.
        /// </summary>
        public string RefersTo
        {
            get { return _refersTo; }
            set
            {
                var names = _workbook.Xl.DefinedNames;
                if (names.Contains(Text))
                {
                    names.Delete(Text);
                }
                names.Add(Text, value.TrimStart('='));
                _refersTo = value;
            }
        }

        /// <summary>
        /// The first range the name covers, or null when it covers none.
        /// </summary>
        public Range GetRange()
        {
            IXLDefinedName name;
            if (!_workbook.Xl.DefinedNames.TryGetValue(Text, out name))
            {
                return null;
            }
            var range = name.Ranges.FirstOrDefault();
            if (range == null)
            {
                return null;
            }
            var area = CellArea.FromXl(range.RangeAddress);
            var sheet = _workbook.Worksheets.Get(range.Worksheet);
            return sheet.Cells.CreateRange(area.StartRow, area.StartColumn, area.EndRow - area.StartRow + 1, area.EndColumn - area.StartColumn + 1);
        }
    }

    public class NameCollection : IEnumerable<Name>
    {
        private readonly Workbook _workbook;
        private readonly List<Name> _names;

        internal NameCollection(Workbook workbook)
        {
            _workbook = workbook;
            // This stub lists only ClosedXML's workbook-scoped names, whereas Aspose.Cells also
            // lists names scoped to a single sheet.
            _names = workbook.Xl.DefinedNames.Select(n => new Name(workbook, n.Name, "=" + n.RefersTo)).ToList();
        }

        public int Count => _names.Count;

        public Name this[int index] => _names[index];

        public int Add(string text)
        {
            _names.Add(new Name(_workbook, text, null));
            return _names.Count - 1;
        }

        public void Remove(string text)
        {
            var name = _names.FirstOrDefault(n => string.Equals(n.Text, text, StringComparison.OrdinalIgnoreCase));
            if (name != null)
            {
                _names.Remove(name);
                if (_workbook.Xl.DefinedNames.Contains(text))
                {
                    _workbook.Xl.DefinedNames.Delete(text);
                }
            }
        }

        public IEnumerator<Name> GetEnumerator() => _names.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
