/*
 * Reads and writes a workbook's custom document properties by wrapping each entry of the
 * late-bound CustomDocumentProperties collection and handing lookup, deletion, typed reads and
 * typed writes to shared helpers over that wrapped sequence. Because GetEnumerable is an iterator,
 * every call re-reads the live collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    public class InteropCustomDocumentPropertyCollection : ICustomDocumentPropertyCollection
    {
        private readonly _Workbook _workbook;

        dynamic Dyn
        {
            get { return _workbook.CustomDocumentProperties; }
        }

        public InteropCustomDocumentPropertyCollection(_Workbook workbook)
        {
            _workbook = workbook;
        }

        public bool Contains(string name)
        {
            return GetEnumerable().Contains(name);
        }

        public void Delete(string name)
        {
            GetEnumerable().Delete(name);
        }

        public T Get<T>(string name, Func<string, object> deserializer)
        {
            return GetEnumerable().Get<T>(name, deserializer);
        }

        public void Set<T>(string name, T value, Func<T, string> serializer)
        {
            // The add callback creates a string-typed property that is not linked to cell content
            // and holds the serialized value.
            GetEnumerable().Set<T>(name,
                                   value,
                                   serializer,
                                   (n, v) => Dyn.Add(n, false, MsoDocProperties.msoPropertyTypeString, v, Type.Missing));
        }

        IEnumerable<ICustomDocumentProperty> GetEnumerable()
        {
            foreach (dynamic property in Dyn)
                yield return new InteropCustomDocumentProperty(property);
        }
    }
}
