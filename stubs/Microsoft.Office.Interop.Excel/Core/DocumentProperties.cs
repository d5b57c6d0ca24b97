// A stand-in for Excel's automation interface, written from the calls in src/.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.VariantTypes;

namespace Microsoft.Office.Core
{
    public enum MsoDocProperties
    {
        msoPropertyTypeString = 4
    }

    /// <summary>
    /// A workbook's custom document properties, reached by src/ through dynamic. They are kept in the
    /// order they were added, as Excel keeps them, and written to the ClosedXML workbook on save.
    /// </summary>
    public class DocumentProperties : IEnumerable
    {
        private readonly XLWorkbook _xl;
        private readonly List<DocumentProperty> _items;

        internal DocumentProperties(XLWorkbook xl)
        {
            _xl = xl;
            _items = xl.CustomProperties.Select(p => new DocumentProperty(this, p.Name, p.Value)).ToList();
        }

        public DocumentProperty Add(string Name, bool LinkToContent, MsoDocProperties Type, object Value, object LinkSource)
        {
            var property = new DocumentProperty(this, Name, Value == null ? null : Value.ToString());
            _items.Add(property);
            return property;
        }

        public IEnumerator GetEnumerator()
        {
            return _items.ToList().GetEnumerator();
        }

        internal void Remove(DocumentProperty property)
        {
            _items.Remove(property);
        }

        internal void Store()
        {
            // ClosedXML keeps the properties in a dictionary, which refills freed slots last-freed
            // first: removing them last to first and adding them in order writes them in order.
            foreach (var old in _xl.CustomProperties.Reverse().ToList())
            {
                _xl.CustomProperties.Delete(old.Name);
            }
            foreach (var property in _items)
            {
                _xl.CustomProperties.Add(property.Name, property.Value);
            }
        }

        /// <summary>
        /// ClosedXML writes text that reads as a number as a number (vt:r8); text added is written
        /// back into the saved package as text.
        /// </summary>
        internal void Write(Stream package)
        {
            using (var document = SpreadsheetDocument.Open(package, true))
            {
                var part = document.CustomFilePropertiesPart;
                if (part == null)
                {
                    return;
                }
                foreach (var saved in part.Properties.Elements<CustomDocumentProperty>())
                {
                    var text = _items.First(p => p.Name == saved.Name.Value).Value as string;
                    if (text != null)
                    {
                        saved.RemoveAllChildren();
                        saved.AppendChild(new VTLPWSTR(text));
                    }
                }
            }
        }
    }

    public class DocumentProperty
    {
        private readonly DocumentProperties _owner;

        public string Name { get; private set; }

        public object Value { get; private set; }

        internal DocumentProperty(DocumentProperties owner, string name, object value)
        {
            _owner = owner;
            Name = name;
            Value = value;
        }

        public void Delete()
        {
            _owner.Remove(this);
        }
    }
}
