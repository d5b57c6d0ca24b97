/*
 * Wraps Excel's Names collection. Count and enumeration read the live collection, and Add turns a
 * generic range into an Excel range before registering the name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Board.Reporting.Excel.Interop
{
    using Excel = Microsoft.Office.Interop.Excel;

    internal class InteropNameCollection : INameCollection
    {
        public int Count
        {
            get
            {
                return _collection.Count;
            }
        }

        private readonly Excel.Names _collection;

        public InteropNameCollection(Excel.Names collection)
        {
            _collection = collection;
        }

        public IName Add(string name, IRange refersTo)
        {
            // The generic range is rebuilt from its corner cells. For row 2, column 3 with 4 rows
            // and 2 columns, the corners are (2,3) and (5,4). Both lookups use the sheet selected
            // by refersTo.Sheet.
            Excel.Range leftTop = _collection.Application.Worksheets[refersTo.Sheet].Cells[refersTo.Row, refersTo.Column];
            Excel.Range rightBottom = _collection.Application.Worksheets[refersTo.Sheet].Cells[refersTo.Row + refersTo.Rows.Count - 1, refersTo.Column + refersTo.Columns.Count - 1 ];
            Excel.Range fullRange = _collection.Application.Range[leftTop, rightBottom];
            return new InteropName(_collection.Add(name, fullRange));
        }

        public IEnumerator<IName> GetEnumerator()
        {
            foreach (Excel.Name item in _collection)
            {
                yield return new InteropName(item);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
