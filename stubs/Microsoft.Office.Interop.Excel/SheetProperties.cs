// A stand-in for Excel's automation interface, written from the calls in src/.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Sheets' custom properties, which ClosedXML leaves out of the file: kept as Excel keeps them,
    /// each value in a part of its own as UTF-16 text, listed by name in the sheet's customProperties.
    /// </summary>
    internal static class SheetProperties
    {
        private const string ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.customProperty";

        /// <summary>
        /// The worksheet elements that come after customProperties.
        /// </summary>
        private static readonly string[] Later =
        {
            "cellWatches", "ignoredErrors", "smartTags", "drawing", "legacyDrawing", "legacyDrawingHF", "drawingHF",
            "picture", "oleObjects", "controls", "webPublishItems", "tableParts", "extLst"
        };

        internal static void Write(Stream package, Workbook workbook)
        {
            using (var document = SpreadsheetDocument.Open(package, true))
            {
                foreach (var entry in document.WorkbookPart.Workbook.Sheets.Elements<X.Sheet>())
                {
                    var sheet = workbook.Wrap(workbook.Xl.Worksheet(entry.Name.Value));
                    var part = (WorksheetPart)document.WorkbookPart.GetPartById(entry.Id);
                    part.DeleteParts(part.CustomPropertyParts.ToList());
                    part.Worksheet.RemoveAllChildren<X.CustomProperties>();
                    if (sheet.Properties.Count == 0)
                    {
                        continue;
                    }
                    var list = new X.CustomProperties();
                    foreach (var property in sheet.Properties)
                    {
                        var id = "rIdProperty" + list.ChildElements.Count;
                        var bytes = Encoding.Unicode.GetBytes(Convert.ToString(property.Value, CultureInfo.InvariantCulture));
                        using (var stream = part.AddNewPart<CustomPropertyPart>(ContentType, id).GetStream())
                        {
                            stream.Write(bytes, 0, bytes.Length);
                        }
                        list.Append(new X.CustomProperty { Name = property.Name, Id = id });
                    }
                    var next = part.Worksheet.ChildElements.FirstOrDefault(e => Later.Contains(e.LocalName));
                    part.Worksheet.InsertBefore(list, next);
                }
            }
        }

        internal static void Read(string path, Workbook workbook)
        {
            using (var document = SpreadsheetDocument.Open(path, false))
            {
                foreach (var entry in document.WorkbookPart.Workbook.Sheets.Elements<X.Sheet>())
                {
                    var part = document.WorkbookPart.GetPartById(entry.Id) as WorksheetPart;
                    var list = part == null ? null : part.Worksheet.GetFirstChild<X.CustomProperties>();
                    if (list == null)
                    {
                        continue;
                    }
                    var sheet = workbook.Wrap(workbook.Xl.Worksheet(entry.Name.Value));
                    foreach (var property in list.Elements<X.CustomProperty>())
                    {
                        using (var reader = new StreamReader(part.GetPartById(property.Id).GetStream(), Encoding.Unicode))
                        {
                            sheet.Properties.Add(new CustomProperty(sheet, property.Name, reader.ReadToEnd()));
                        }
                    }
                }
            }
        }
    }
}
