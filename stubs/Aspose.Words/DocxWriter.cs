// Stand-in for Aspose.Words written from the calls in src/: the model written as a .docx through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Fonts;
using Aspose.Words.Markup;
using Aspose.Words.Tables;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Points become twips (1/20 pt) and EMUs (1/12700 pt). A section's settings go in the last
    /// paragraph of its body, the last section's at the end of the body.
    /// </summary>
    internal class DocxWriter
    {
        private const string Namespaces = "xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" "
            + "xmlns:wp=\"http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing\" "
            + "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" "
            + "xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\" "
            + "xmlns:wps=\"http://schemas.microsoft.com/office/word/2010/wordprocessingShape\" "
            + "xmlns:w14=\"http://schemas.microsoft.com/office/word/2010/wordml\" "
            + "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"";

        private readonly MainDocumentPart _main;
        private int _id;

        private DocxWriter(MainDocumentPart main)
        {
            _main = main;
        }

        internal static void Write(Document doc, Stream stream)
        {
            var memory = new MemoryStream();
            using (var package = WordprocessingDocument.Create(memory, WordprocessingDocumentType.Document))
            {
                var main = package.AddMainDocumentPart();
                // The styles part holds only fixed defaults (12 pt text, no space after, single
                // line spacing) and one default paragraph style named after the document's style.
                // Aspose.Words writes the document's own style table.
                main.AddNewPart<StyleDefinitionsPart>().Styles = new W.Styles(
                    new W.DocDefaults(
                        new W.RunPropertiesDefault(new W.RunPropertiesBaseStyle(new W.FontSize { Val = "24" })),
                        new W.ParagraphPropertiesDefault(new W.ParagraphPropertiesBaseStyle(
                            new W.SpacingBetweenLines { After = "0", Line = "240", LineRule = W.LineSpacingRuleValues.Auto }))),
                    new W.Style(new W.StyleName { Val = doc.Style.Name }, new W.PrimaryStyle()) { Type = W.StyleValues.Paragraph, StyleId = "Normal", Default = true });
                new DocxWriter(main).WriteBody(doc);
            }
            memory.Position = 0;
            memory.CopyTo(stream);
        }

        private static string Twips(double points)
        {
            return ((int) Math.Round(points * 20)).ToString();
        }

        private static long Emu(double points)
        {
            return (long) Math.Round(points * 12700);
        }

        private void WriteBody(Document doc)
        {
            var body = new W.Body();
            var sections = doc.Sections.ToList();
            foreach (var section in sections)
            {
                var blocks = Blocks(section.Body, _main);
                var properties = SectionProperties(section);
                body.Append(blocks);
                if (section == sections.Last())
                {
                    body.Append(properties);
                    continue;
                }
                var last = blocks.LastOrDefault() as W.Paragraph;
                if (last == null)
                    body.Append(last = new W.Paragraph());
                (last.ParagraphProperties ?? last.PrependChild(new W.ParagraphProperties())).Append(properties);
            }
            var root = new W.Document(body);
            root.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            root.AddNamespaceDeclaration("w14", "http://schemas.microsoft.com/office/word/2010/wordml");
            root.MCAttributes = new MarkupCompatibilityAttributes { Ignorable = "w14" };
            _main.Document = root;
        }

        private W.SectionProperties SectionProperties(Section section)
        {
            var properties = new W.SectionProperties();
            foreach (var story in section.HeadersFooters)
            {
                var type = story.HeaderFooterType.ToString();
                var kind = type.EndsWith("First") ? W.HeaderFooterValues.First : type.EndsWith("Even") ? W.HeaderFooterValues.Even : W.HeaderFooterValues.Default;
                if (story.IsHeader)
                {
                    var part = _main.AddNewPart<HeaderPart>();
                    part.Header = new W.Header(StoryBlocks(story, part));
                    properties.Append(new W.HeaderReference { Type = kind, Id = _main.GetIdOfPart(part) });
                }
                else
                {
                    var part = _main.AddNewPart<FooterPart>();
                    part.Footer = new W.Footer(StoryBlocks(story, part));
                    properties.Append(new W.FooterReference { Type = kind, Id = _main.GetIdOfPart(part) });
                }
            }
            var setup = section.PageSetup;
            properties.Append(new W.PageSize
            {
                Width = uint.Parse(Twips(setup.PageWidth)),
                Height = uint.Parse(Twips(setup.PageHeight)),
                Orient = setup.Orientation == Orientation.Landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait
            });
            // The gutter is always written as 0 here, whereas Aspose.Words writes the section's
            // own gutter.
            properties.Append(new W.PageMargin
            {
                Top = int.Parse(Twips(setup.TopMargin)),
                Bottom = int.Parse(Twips(setup.BottomMargin)),
                Left = uint.Parse(Twips(setup.LeftMargin)),
                Right = uint.Parse(Twips(setup.RightMargin)),
                Header = uint.Parse(Twips(setup.HeaderDistance)),
                Footer = uint.Parse(Twips(setup.FooterDistance)),
                Gutter = 0
            });
            return properties;
        }

        /// <summary>
        /// A story (header, footer, cell) has to end with a paragraph.
        /// </summary>
        private List<OpenXmlElement> StoryBlocks(CompositeNode story, OpenXmlPartContainer part)
        {
            var blocks = Blocks(story, part);
            if (!(blocks.LastOrDefault() is W.Paragraph))
                blocks.Add(new W.Paragraph());
            return blocks;
        }

        private List<OpenXmlElement> Blocks(CompositeNode story, OpenXmlPartContainer part)
        {
            var blocks = new List<OpenXmlElement>();
            foreach (var node in story.Children)
            {
                if (node is Paragraph paragraph)
                    blocks.Add(Paragraph(paragraph, part));
                else if (node is Table table && table.Rows.Count > 0)
                    blocks.Add(Table(table, part));
            }
            return blocks;
        }

        private W.Paragraph Paragraph(Paragraph paragraph, OpenXmlPartContainer part)
        {
            var format = paragraph.ParagraphFormat;
            // Of the paragraph format, only space after and alignment are written. Aspose.Words
            // writes the whole paragraph format.
            var properties = new W.ParagraphProperties(new W.SpacingBetweenLines { After = Twips(format.SpaceAfter) });
            if (format.Alignment != ParagraphAlignment.Left)
                properties.Append(new W.Justification
                {
                    Val = format.Alignment == ParagraphAlignment.Center ? W.JustificationValues.Center : W.JustificationValues.Right
                });
            var result = new W.Paragraph(properties);
            foreach (var node in paragraph.Children)
            {
                // A field is written as a simple field that holds its cached result. Aspose.Words
                // saves fields as complex fields with begin, separator and end marks.
                if (node is Run run)
                    result.Append(Run(run.Text, run.Font));
                else if (node is FieldNode field)
                    result.Append(new W.SimpleField(Run(field.Result, field.Font)) { Instruction = field.Code });
                else if (node is StructuredDocumentTag tag)
                    result.Append(new W.SdtRun($"<w:sdt {Namespaces}><w:sdtPr><w14:checkbox><w14:checked w14:val=\"{(tag.Checked ? 1 : 0)}\"/>"
                        + "<w14:checkedState w14:val=\"2612\" w14:font=\"MS Gothic\"/><w14:uncheckedState w14:val=\"2610\" w14:font=\"MS Gothic\"/>"
                        + "</w14:checkbox></w:sdtPr><w:sdtContent><w:r><w:rPr><w:rFonts w:ascii=\"MS Gothic\" w:eastAsia=\"MS Gothic\" w:hAnsi=\"MS Gothic\"/></w:rPr>"
                        + $"<w:t>{(tag.Checked ? "\u2612" : "\u2610")}</w:t></w:r></w:sdtContent></w:sdt>"));
                else if (node is Shape shape)
                    result.Append(new W.Run(Drawing(shape, part)));
            }
            return result;
        }

        /// <summary>
        /// "\f" is written as a page break, "\v" as a line break and "\t" as a tab.
        /// </summary>
        private static W.Run Run(string text, Font font)
        {
            var run = new W.Run(FontXml.Write(font));
            foreach (var piece in System.Text.RegularExpressions.Regex.Split(text, "([\f\v\t])").Where(p => p.Length > 0))
            {
                if (piece == "\f")
                    run.Append(new W.Break { Type = W.BreakValues.Page });
                else if (piece == "\v")
                    run.Append(new W.Break());
                else if (piece == "\t")
                    run.Append(new W.TabChar());
                else
                    run.Append(new W.Text(piece) { Space = SpaceProcessingModeValues.Preserve });
            }
            return run;
        }

        /// <summary>
        /// An inline shape flows with the text; any other is anchored at its position. An image
        /// is a picture part of the story's part; a text box holds its paragraphs.
        /// </summary>
        private W.Drawing Drawing(Shape shape, OpenXmlPartContainer part)
        {
            var id = ++_id;
            var height = shape.LaidOutHeight;
            var size = $"cx=\"{Emu(shape.Width)}\" cy=\"{Emu(height)}\"";
            string graphic;
            if (shape.ShapeType == ShapeType.Image)
            {
                var image = part.AddNewPart<ImagePart>(shape.ImageData.IsJpeg ? "image/jpeg" : "image/png", "rIdImage" + id);
                image.FeedData(new MemoryStream(shape.ImageData.Bytes));
                graphic = "<a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\"><pic:pic>"
                    + $"<pic:nvPicPr><pic:cNvPr id=\"{id}\" name=\"Picture {id}\"/><pic:cNvPicPr/></pic:nvPicPr>"
                    + $"<pic:blipFill><a:blip r:embed=\"rIdImage{id}\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill>"
                    + $"<pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext {size}/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr></pic:pic></a:graphicData>";
            }
            else
            {
                graphic = "<a:graphicData uri=\"http://schemas.microsoft.com/office/word/2010/wordprocessingShape\"><wps:wsp><wps:cNvSpPr txBox=\"1\"/>"
                    + $"<wps:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext {size}/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>"
                    + $"{Fill(shape.FillColor)}<a:ln>{Fill(shape.Stroke.Color)}</a:ln></wps:spPr><wps:txbx><w:txbxContent/></wps:txbx>"
                    + $"<wps:bodyPr wrap=\"square\" anchor=\"t\">{(shape.TextBox.FitShapeToText ? "<a:spAutoFit/>" : "<a:noAutofit/>")}</wps:bodyPr></wps:wsp></a:graphicData>";
            }
            graphic = $"<wp:docPr id=\"{id}\" name=\"Shape {id}\"/><wp:cNvGraphicFramePr/><a:graphic>{graphic}</a:graphic>";
            // Only the bottom distance from text is taken from the shape; top, left and right are
            // always 0 here. Aspose.Words writes all four of the shape's distances.
            var distances = $"distT=\"0\" distB=\"{Emu(shape.DistanceBottom)}\" distL=\"0\" distR=\"0\"";
            // An anchored shape is always written with no wrapping, whatever its WrapType.
            // Aspose.Words writes the wrap type the shape holds.
            var xml = shape.WrapType == WrapType.Inline
                ? $"<w:drawing {Namespaces}><wp:inline {distances}><wp:extent {size}/>{graphic}</wp:inline></w:drawing>"
                : $"<w:drawing {Namespaces}><wp:anchor {distances} simplePos=\"0\" relativeHeight=\"{id}\" behindDoc=\"{(shape.BehindText ? 1 : 0)}\" "
                    + "locked=\"0\" layoutInCell=\"1\" allowOverlap=\"1\"><wp:simplePos x=\"0\" y=\"0\"/>"
                    + $"<wp:positionH relativeFrom=\"{Relative(shape.RelativeHorizontalPosition.ToString())}\">{Position(shape.HorizontalAlignment.ToString(), shape.Left)}</wp:positionH>"
                    + $"<wp:positionV relativeFrom=\"{Relative(shape.RelativeVerticalPosition.ToString())}\">{Position(shape.VerticalAlignment.ToString(), shape.Top)}</wp:positionV>"
                    + $"<wp:extent {size}/><wp:effectExtent l=\"0\" t=\"0\" r=\"0\" b=\"0\"/><wp:wrapNone/>{graphic}</wp:anchor></w:drawing>";
            var drawing = new W.Drawing(xml);
            drawing.Descendants<W.TextBoxContent>().FirstOrDefault()?.Append(StoryBlocks(shape, part));
            return drawing;
        }

        private static string Relative(string value)
        {
            return char.ToLowerInvariant(value[0]) + value.Substring(1);
        }

        private static string Position(string alignment, double offset)
        {
            return alignment == "None" ? $"<wp:posOffset>{Emu(offset)}</wp:posOffset>" : $"<wp:align>{alignment.ToLowerInvariant()}</wp:align>";
        }

        private static string Fill(Color color)
        {
            return color.A == 0 ? "<a:noFill/>" : $"<a:solidFill><a:srgbClr val=\"{FontXml.Hex(color)}\"/></a:solidFill>";
        }

        /// <summary>
        /// A horizontal merge is written as one cell spanning the merged columns; the grid takes
        /// each column's widest cell.
        /// </summary>
        private W.Table Table(Table table, OpenXmlPartContainer part)
        {
            var rows = table.Rows.ToList();
            var columns = rows.Max(r => r.Cells.Count);
            var fit = table.AutoFitBehavior;
            var result = new W.Table(new W.TableProperties(
                fit == AutoFitBehavior.AutoFitToWindow ? new W.TableWidth { Width = "5000", Type = W.TableWidthUnitValues.Pct } : new W.TableWidth { Width = "0", Type = W.TableWidthUnitValues.Auto },
                new W.TableLayout { Type = fit == AutoFitBehavior.FixedColumnWidths ? W.TableLayoutValues.Fixed : W.TableLayoutValues.Autofit }));
            result.Append(new W.TableGrid(Enumerable.Range(0, columns).Select(c =>
                new W.GridColumn { Width = Twips(rows.Where(r => c < r.Cells.Count).Select(r => r.Cells[c].CellFormat.Width).DefaultIfEmpty(0).Max() is double w && w > 0 ? w : 72) })));
            foreach (var row in rows)
            {
                var format = row.RowFormat;
                var properties = new W.TableRowProperties();
                if (!format.AllowBreakAcrossPages)
                    properties.Append(new W.CantSplit());
                if (format.HeightRule != HeightRule.Auto)
                    properties.Append(new W.TableRowHeight
                    {
                        Val = Math.Max(1u, uint.Parse(Twips(format.Height))),
                        HeightType = format.HeightRule == HeightRule.Exactly ? W.HeightRuleValues.Exact : W.HeightRuleValues.AtLeast
                    });
                if (format.HeadingFormat)
                    properties.Append(new W.TableHeader());
                var tableRow = new W.TableRow(properties);
                var cells = row.Cells.ToList();
                for (var i = 0; i < cells.Count; i++)
                {
                    if (i > 0 && cells[i].CellFormat.HorizontalMerge == CellMerge.Previous)
                        continue;
                    var span = 1 + cells.Skip(i + 1).TakeWhile(c => c.CellFormat.HorizontalMerge == CellMerge.Previous).Count();
                    var tableCell = tableRow.AppendChild(new W.TableCell(CellProperties(cells[i].CellFormat, span)));
                    tableCell.Append(StoryBlocks(cells[i], part));
                }
                result.Append(tableRow);
            }
            return result;
        }

        private static W.TableCellProperties CellProperties(CellFormat format, int span)
        {
            var properties = new W.TableCellProperties();
            if (format.PreferredWidth != null)
                properties.Append(format.PreferredWidth.Points == null ? new W.TableCellWidth { Width = "0", Type = W.TableWidthUnitValues.Auto }
                    : new W.TableCellWidth { Width = Twips(format.PreferredWidth.Points.Value), Type = W.TableWidthUnitValues.Dxa });
            if (span > 1)
                properties.Append(new W.GridSpan { Val = span });
            if (format.VerticalMerge != CellMerge.None)
                properties.Append(new W.VerticalMerge { Val = format.VerticalMerge == CellMerge.First ? W.MergedCellValues.Restart : W.MergedCellValues.Continue });
            var borders = new W.TableCellBorders();
            foreach (var type in new[] { BorderType.Top, BorderType.Left, BorderType.Bottom, BorderType.Right })
            {
                var border = format.Borders[type];
                if (!border.IsSet)
                    continue;
                var style = border.LineStyle == LineStyle.Single ? W.BorderValues.Single : border.LineStyle == LineStyle.Double ? W.BorderValues.Double : W.BorderValues.Nil;
                var edge = type == BorderType.Top ? new W.TopBorder() : type == BorderType.Left ? new W.LeftBorder()
                    : type == BorderType.Bottom ? (W.BorderType) new W.BottomBorder() : new W.RightBorder();
                edge.Val = style;
                // Every border is written half a point wide (the size is in eighths of a point)
                // whatever its width. Aspose.Words writes the border's own line width.
                edge.Size = 4;
                edge.Color = FontXml.Hex(border.Color);
                borders.Append(edge);
            }
            if (borders.HasChildren)
                properties.Append(borders);
            var shading = format.Shading.BackgroundPatternColor;
            if (shading.A != 0)
                properties.Append(new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = FontXml.Hex(shading) });
            if (!format.WrapText)
                properties.Append(new W.NoWrap());
            properties.Append(new W.TableCellMargin(
                new W.TopMargin { Width = Twips(format.TopPadding), Type = W.TableWidthUnitValues.Dxa },
                new W.LeftMargin { Width = Twips(format.LeftPadding), Type = W.TableWidthUnitValues.Dxa },
                new W.BottomMargin { Width = Twips(format.BottomPadding), Type = W.TableWidthUnitValues.Dxa },
                new W.RightMargin { Width = Twips(format.RightPadding), Type = W.TableWidthUnitValues.Dxa }));
            if (format.FitText)
                properties.Append(new W.TableCellFitText());
            properties.Append(new W.TableCellVerticalAlignment
            {
                Val = format.VerticalAlignment == CellVerticalAlignment.Center ? W.TableVerticalAlignmentValues.Center
                    : format.VerticalAlignment == CellVerticalAlignment.Bottom ? W.TableVerticalAlignmentValues.Bottom : W.TableVerticalAlignmentValues.Top
            });
            return properties;
        }
    }
}
