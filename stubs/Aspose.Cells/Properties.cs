// Stand-in for Aspose.Cells written from the calls in src/: document and worksheet custom properties.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells.Properties
{
    public class DocumentProperty
    {
        internal DocumentProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    /// <summary>
    /// Properties in the order they were added; ClosedXML holds them for the file, and the order
    /// is put back into the package as it is saved.
    /// </summary>
    public class DocumentPropertyCollection : IEnumerable<DocumentProperty>
    {
        internal XLWorkbook Workbook { get; }

        internal List<DocumentProperty> Items { get; }

        internal DocumentPropertyCollection(XLWorkbook workbook)
        {
            Workbook = workbook;
            Items = workbook.CustomProperties.Select(p => new DocumentProperty(p.Name, p.Value)).ToList();
        }

        public void Remove(string name)
        {
            Items.RemoveAll(p => p.Name == name);
            Workbook.CustomProperties.Delete(name);
        }

        public IEnumerator<DocumentProperty> GetEnumerator() => Items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CustomDocumentPropertyCollection : DocumentPropertyCollection
    {
        internal CustomDocumentPropertyCollection(XLWorkbook workbook) : base(workbook)
        {
        }

        public DocumentProperty Add(string name, string value)
        {
            Remove(name);
            var property = new DocumentProperty(name, value);
            Items.Add(property);
            Workbook.CustomProperties.Add(name, value);
            return property;
        }
    }

    public class CustomProperty
    {
        internal CustomProperty(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }

    /// <summary>
    /// A worksheet's custom properties; ClosedXML does not keep them, so they are written into the
    /// package as it is saved and read from it as it is loaded.
    /// </summary>
    public class CustomPropertyCollection : IEnumerable<CustomProperty>
    {
        private readonly List<CustomProperty> _items = new List<CustomProperty>();

        public CustomProperty this[int index] => _items[index];

        public int Count => _items.Count;

        public int Add(string name, string value)
        {
            _items.Add(new CustomProperty(name, value));
            return _items.Count - 1;
        }

        public void RemoveAt(int index) => _items.RemoveAt(index);

        public int FindIndex(System.Predicate<CustomProperty> match) => _items.FindIndex(match);

        public IEnumerator<CustomProperty> GetEnumerator() => _items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
