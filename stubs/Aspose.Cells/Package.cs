// Stand-in for Aspose.Cells written from the calls in src/: what ClosedXML does not write, put into the .xlsx package with the OpenXml SDK.
using System.IO;
using System.Linq;
using System.Text;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.VariantTypes;
using X14 = DocumentFormat.OpenXml.Office2010.Excel;

namespace Aspose.Cells
{
    internal static class Package
    {
        private const string CustomPropertyType = "application/vnd.openxmlformats-officedocument.spreadsheetml.customProperty";

        /// <summary>
        /// Puts the document properties back in the order they were added (the pieces of a long
        /// value are joined in that order), text as text where ClosedXML wrote what reads as a
        /// number, and writes each sheet's custom properties, a part holding the value in UTF-16
        /// for each.
        /// </summary>
        internal static void Write(Stream xlsx, Workbook workbook)
        {
            using (var document = SpreadsheetDocument.Open(xlsx, true))
            {
                var part = document.CustomFilePropertiesPart;
                if (part != null)
                {
                    var order = workbook.CustomDocumentProperties.Items.Select(p => p.Name).ToList();
                    var items = part.Properties.Elements<CustomDocumentProperty>().OrderBy(p => order.IndexOf(p.Name)).ToList();
                    part.Properties.RemoveAllChildren<CustomDocumentProperty>();
                    int id = 2;
                    foreach (var item in items)
                    {
                        item.PropertyId = id++;
                        var text = workbook.CustomDocumentProperties.Items[order.IndexOf(item.Name)].Value as string;
                        if (text != null)
                        {
                            item.RemoveAllChildren();
                            item.AppendChild(new VTLPWSTR(text));
                        }
                        part.Properties.Append(item);
                    }
                    part.Properties.Save();
                }
                foreach (var entry in document.WorkbookPart.Workbook.Sheets.Elements<Sheet>())
                {
                    // A package saved before keeps the parts written then; they are written anew.
                    var sheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(entry.Id);
                    sheetPart.Worksheet.RemoveAllChildren<CustomProperties>();
                    sheetPart.DeleteParts(sheetPart.CustomPropertyParts.ToList());
                    DropStaleDataBars(sheetPart);
                    var sheet = workbook.Worksheets[entry.Name];
                    if (sheet.CustomProperties.Count == 0)
                    {
                        sheetPart.Worksheet.Save();
                        continue;
                    }
                    var list = new CustomProperties();
                    int n = 0;
                    foreach (var property in sheet.CustomProperties)
                    {
                        var id = "rIdCustomProperty" + ++n;
                        var propertyPart = sheetPart.AddNewPart<CustomPropertyPart>(CustomPropertyType, id);
                        using (var stream = propertyPart.GetStream(FileMode.Create))
                        {
                            var bytes = Encoding.Unicode.GetBytes(property.Value ?? "");
                            stream.Write(bytes, 0, bytes.Length);
                        }
                        list.Append(new CustomProperty { Name = property.Name, Id = id });
                    }
                    sheetPart.Worksheet.AddChild(list);
                    sheetPart.Worksheet.Save();
                }
                CheckBoxPart.Write(document, workbook);
            }
        }

        /// <summary>
        /// ClosedXML writes a data bar's Excel 2010 part (x14) in the sheet's extension list and
        /// keeps those of the package it saved over; the ones whose rule is gone are dropped, and
        /// so is a list left empty (ClosedXML would add a second one beside it, and fail on the
        /// save after).
        /// </summary>
        private static void DropStaleDataBars(WorksheetPart part)
        {
            var sheet = part.Worksheet;
            var ids = sheet.Descendants<X14.Id>().Select(i => i.Text).ToList();
            foreach (var rule in sheet.Descendants<X14.ConditionalFormattingRule>().Where(r => r.Type == ConditionalFormatValues.DataBar && !ids.Contains(r.Id)).ToList())
            {
                var formatting = rule.Parent;
                rule.Remove();
                if (!formatting.Elements<X14.ConditionalFormattingRule>().Any())
                {
                    formatting.Remove();
                }
            }
            foreach (var list in sheet.Descendants<X14.ConditionalFormattings>().Where(l => !l.HasChildren).ToList())
            {
                list.Parent.Remove();
            }
        }

        internal static void Read(Stream xlsx, Workbook workbook)
        {
            using (var document = SpreadsheetDocument.Open(xlsx, false))
            {
                foreach (var entry in document.WorkbookPart.Workbook.Sheets.Elements<Sheet>())
                {
                    var sheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(entry.Id);
                    var list = sheetPart.Worksheet.GetFirstChild<CustomProperties>();
                    if (list == null)
                    {
                        continue;
                    }
                    var sheet = workbook.Worksheets[entry.Name];
                    foreach (var property in list.Elements<CustomProperty>())
                    {
                        using (var stream = sheetPart.GetPartById(property.Id).GetStream())
                        using (var reader = new StreamReader(stream, Encoding.Unicode))
                        {
                            sheet.CustomProperties.Add(property.Name, reader.ReadToEnd());
                        }
                    }
                }
                CheckBoxPart.Read(document, workbook);
            }
        }
    }
}
