/*
 * Manages a worksheet's custom properties through ICustomPropertyCollection by wrapping each Excel
 * CustomProperty. Deletion, typed reads and typed writes go to shared helpers over a lazily
 * enumerated sequence that re-reads the sheet's collection on every call.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropCustomPropertyCollection : ICustomPropertyCollection
    {
        private readonly _Worksheet _worksheet;

        internal InteropCustomPropertyCollection(_Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public ICustomProperty Add(string name, string value)
        {
            return new InteropCustomProperty(_worksheet.CustomProperties.Add(name, value));
        }

        public bool Contains(string name)
        {
            // Names are matched with ordinal, case-sensitive string equality, so "Key" and "key"
            // count as different properties.
            return GetEnumerable().Any(property => property.Name == name);
        }

        public void Delete(string name)
        {
            GetEnumerable().Delete(name);
        }

        public T Get<T>(string name, System.Func<string, object> deserializer)
        {
            return GetEnumerable().Get<T>(name, deserializer);
        }

        public void Set<T>(string name, T value, System.Func<T, string> serializer)
        {
            // The add callback stores the serialized text directly as a new worksheet custom
            // property.
            GetEnumerable().Set<T>(name,
                                   value,
                                   serializer,
                                   (n, v) => _worksheet.CustomProperties.Add(n, v));
        }

        IEnumerable<ICustomProperty> GetEnumerable()
        {
            foreach (CustomProperty property in _worksheet.CustomProperties)
                yield return new InteropCustomProperty(property);
        }
    }
}
