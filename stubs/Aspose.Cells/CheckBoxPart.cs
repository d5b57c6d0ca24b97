// Stand-in for Aspose.Cells written from the calls in src/: check boxes, put into the .xlsx package with the OpenXml SDK as Excel form controls, and read back.
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Office2010.Excel;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace Aspose.Cells
{
    internal static class CheckBoxPart
    {
        private static readonly XNamespace V = "urn:schemas-microsoft-com:vml", O = "urn:schemas-microsoft-com:office:office", X = "urn:schemas-microsoft-com:office:excel";

        /// <summary>
        /// Each check box is a shape in the sheet's VML drawing (the one ClosedXML's comments use, if
        /// any), a control-properties part, and an entry in the sheet's controls list that Excel 2010
        /// and later read. A sheet with check boxes has them all on its object (a loaded package's
        /// were read on Load), so the ones already in the package are replaced.
        /// </summary>
        internal static void Write(SpreadsheetDocument document, Workbook workbook)
        {
            foreach (var entry in document.WorkbookPart.Workbook.Sheets.Elements<Sheet>())
            {
                var sheet = workbook.Worksheets[entry.Name];
                if (!sheet.CheckBoxes.Any())
                {
                    continue;
                }
                var sheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(entry.Id);
                var worksheet = sheetPart.Worksheet;
                worksheet.RemoveAllChildren<Controls>();
                worksheet.Elements<AlternateContent>().Where(a => a.Descendants<Controls>().Any()).ToList().ForEach(a => a.Remove());
                sheetPart.DeleteParts(sheetPart.ControlPropertiesParts.ToList());
                // On its next save ClosedXML drops the reference to a drawing without comments, and
                // keeps the part.
                var legacy = worksheet.GetFirstChild<LegacyDrawing>();
                var vmlPart = legacy != null ? (VmlDrawingPart)sheetPart.GetPartById(legacy.Id) : sheetPart.VmlDrawingParts.FirstOrDefault(p => Load(p).Root.Elements().Any(IsCheckBox));
                var vml = new XDocument(new XElement("xml"));
                if (vmlPart == null)
                {
                    vmlPart = sheetPart.AddNewPart<VmlDrawingPart>();
                }
                else
                {
                    vml = Load(vmlPart);
                    vml.Root.Elements().Where(e => e.Name == O + "shapelayout" || (string)e.Attribute("id") == "_x0000_t201" || IsCheckBox(e)).Remove();
                }
                // Excel reads VML by the usual prefixes.
                vml.Root.SetAttributeValue(XNamespace.Xmlns + "v", V.NamespaceName);
                vml.Root.SetAttributeValue(XNamespace.Xmlns + "o", O.NamespaceName);
                vml.Root.SetAttributeValue(XNamespace.Xmlns + "x", X.NamespaceName);
                if (legacy == null)
                {
                    worksheet.AddChild(new LegacyDrawing { Id = sheetPart.GetIdOfPart(vmlPart) });
                }
                // Shape ids are taken from a block of 1024 that the drawing claims for itself.
                int block = sheet.Index + 1, n = 0;
                vml.Root.AddFirst(
                    new XElement(O + "shapelayout", new XAttribute(V + "ext", "edit"), new XElement(O + "idmap", new XAttribute(V + "ext", "edit"), new XAttribute("data", block))),
                    new XElement(V + "shapetype", new XAttribute("id", "_x0000_t201"), new XAttribute("coordsize", "21600,21600"), new XAttribute(O + "spt", "201"), new XAttribute("path", "m,l,21600r21600,l21600,xe")));
                var controls = new Controls();
                controls.AddNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
                foreach (var box in sheet.CheckBoxes)
                {
                    var id = block * 1024 + ++n;
                    var to = new[] { Locate(sheet.Cells.GetColumnWidthPixel, box.UpperLeftColumn, box.Left + box.Width), Locate(sheet.Cells.GetRowHeightPixel, box.UpperLeftRow, box.Top + box.Height) };
                    var left = Enumerable.Range(0, box.UpperLeftColumn).Sum(sheet.Cells.GetColumnWidthPixel) + box.Left;
                    var top = Enumerable.Range(0, box.UpperLeftRow).Sum(sheet.Cells.GetRowHeightPixel) + box.Top;
                    var solid = box.Fill.FillType == Drawing.FillType.Solid;
                    vml.Root.Add(new XElement(V + "shape",
                        new XAttribute("id", "_x0000_s" + id), new XAttribute(O + "spid", "_x0000_s" + id), new XAttribute("type", "#_x0000_t201"),
                        new XAttribute("style", string.Format(CultureInfo.InvariantCulture, "position:absolute;margin-left:{0}pt;margin-top:{1}pt;width:{2}pt;height:{3}pt;z-index:{4}", left * 0.75, top * 0.75, box.Width * 0.75, box.Height * 0.75, n)),
                        new XAttribute("filled", solid ? "t" : "f"), solid ? new XAttribute("fillcolor", "#" + (box.Fill.SolidFill.Color.ToArgb() & 0xFFFFFF).ToString("x6")) : null,
                        new XAttribute("stroked", "f"),
                        new XElement(X + "ClientData", new XAttribute("ObjectType", "Checkbox"),
                            new XElement(X + "Anchor", string.Join(", ", box.UpperLeftColumn, box.Left, box.UpperLeftRow, box.Top, to[0][0], to[0][1], to[1][0], to[1][1])),
                            new XElement(X + "AutoFill", "False"),
                            box.Value ? new XElement(X + "Checked", 1) : null)));
                    var properties = sheetPart.AddNewPart<ControlPropertiesPart>();
                    new FormControlProperties { ObjectType = ObjectTypeValues.CheckBox, Checked = box.Value ? new EnumValue<CheckedValues>(CheckedValues.Checked) : null }.Save(properties);
                    var anchor = new ObjectAnchor(
                        new FromMarker(new Xdr.ColumnId(box.UpperLeftColumn.ToString()), new Xdr.ColumnOffset((box.Left * 9525).ToString()), new Xdr.RowId(box.UpperLeftRow.ToString()), new Xdr.RowOffset((box.Top * 9525).ToString())),
                        new ToMarker(new Xdr.ColumnId(to[0][0].ToString()), new Xdr.ColumnOffset((to[0][1] * 9525).ToString()), new Xdr.RowId(to[1][0].ToString()), new Xdr.RowOffset((to[1][1] * 9525).ToString()))) { MoveWithCells = true };
                    controls.Append(new Control(new ControlProperties(anchor) { DefaultSize = false, AutoFill = false, AutoLine = false })
                    {
                        ShapeId = (uint)id,
                        Id = sheetPart.GetIdOfPart(properties),
                        Name = "Check Box " + n
                    });
                }
                // Excel wraps the list so that only readers of its 2010 schema take it.
                if (worksheet.LookupNamespace("x14") == null)
                {
                    worksheet.AddNamespaceDeclaration("x14", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
                }
                var content = new AlternateContent(new AlternateContentChoice(controls) { Requires = "x14" });
                var next = worksheet.Elements().FirstOrDefault(e => e is WebPublishItems || e is TableParts || e is WorksheetExtensionList);
                if (next == null)
                {
                    worksheet.Append(content);
                }
                else
                {
                    worksheet.InsertBefore(content, next);
                }
                worksheet.Save();
                using (var stream = vmlPart.GetStream(FileMode.Create))
                {
                    vml.Save(stream);
                }
            }
        }

        /// <summary>
        /// Check boxes come from the shapes of the sheet's VML drawing; a sheet without form
        /// controls is left alone.
        /// </summary>
        internal static void Read(SpreadsheetDocument document, Workbook workbook)
        {
            foreach (var entry in document.WorkbookPart.Workbook.Sheets.Elements<Sheet>())
            {
                var sheetPart = (WorksheetPart)document.WorkbookPart.GetPartById(entry.Id);
                var legacy = sheetPart.Worksheet.GetFirstChild<LegacyDrawing>();
                if (legacy == null || !sheetPart.ControlPropertiesParts.Any())
                {
                    continue;
                }
                var sheet = workbook.Worksheets[entry.Name];
                foreach (var shape in Load(sheetPart.GetPartById(legacy.Id)).Root.Elements().Where(IsCheckBox))
                {
                    var data = shape.Element(X + "ClientData");
                    var anchor = data.Element(X + "Anchor").Value.Split(',').Select(s => int.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
                    var style = (string)shape.Attribute("style");
                    Func<string, int> pixels = name => (int)Math.Round(double.Parse(Regex.Match(style, "(^|;)\\s*" + name + ":\\s*([0-9.]+)pt").Groups[2].Value, CultureInfo.InvariantCulture) / 0.75);
                    var box = sheet.CheckBoxes[sheet.CheckBoxes.Add(anchor[2], anchor[0], pixels("height"), pixels("width"))];
                    box.Left = anchor[1];
                    box.Top = anchor[3];
                    box.Value = (string)data.Element(X + "Checked") == "1";
                    var fill = (string)shape.Attribute("fillcolor");
                    if ((string)shape.Attribute("filled") != "f" && fill != null)
                    {
                        box.Fill.FillType = Drawing.FillType.Solid;
                        box.Fill.SolidFill.Color = ColorTranslator.FromHtml(fill.Split(' ')[0]);
                    }
                }
            }
        }

        private static bool IsCheckBox(XElement shape) => (string)shape.Element(X + "ClientData")?.Attribute("ObjectType") == "Checkbox";

        private static XDocument Load(OpenXmlPart part)
        {
            using (var stream = part.GetStream())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// The cell (counted on from first) and the offset in it, in pixels, that lie the given
        /// number of pixels on from first's edge.
        /// </summary>
        private static int[] Locate(Func<int, int> size, int first, int pixels)
        {
            while (pixels >= size(first))
            {
                pixels -= size(first++);
            }
            return new[] { first, pixels };
        }
    }
}
