// Stand-in for Aspose.Words written from the calls in src/: a .docx read back into the model through DocumentFormat.OpenXml.
using System;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Fonts;
using Aspose.Words.Tables;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Reads the body for comparison: sections with their headers and footers, paragraphs with
    /// their runs (text and font) and text boxes, tables. Tracked insertions and deletions become
    /// revisions of the document.
    /// </summary>
    internal static class DocxReader
    {
        internal static void Read(Document doc, string fileName)
        {
            using (var package = WordprocessingDocument.Open(fileName, false))
            {
                var section = NewSection(doc);
                foreach (var element in package.MainDocumentPart.Document.Body.ChildElements)
                {
                    Block(section.Body, element);
                    var properties = element as W.SectionProperties ?? (element as W.Paragraph)?.ParagraphProperties?.GetFirstChild<W.SectionProperties>();
                    if (properties == null)
                        continue;
                    foreach (var reference in properties.Elements<W.HeaderFooterReferenceType>())
                    {
                        var kind = reference.Type?.Value;
                        var type = (reference is W.HeaderReference ? "Header" : "Footer") + (kind == W.HeaderFooterValues.First ? "First" : kind == W.HeaderFooterValues.Even ? "Even" : "Primary");
                        var story = (HeaderFooter) section.AppendChild(new HeaderFooter(doc, (HeaderFooterType) Enum.Parse(typeof(HeaderFooterType), type)));
                        foreach (var child in package.MainDocumentPart.GetPartById(reference.Id).RootElement.ChildElements)
                            Block(story, child);
                    }
                    if (element is W.Paragraph)
                        section = NewSection(doc);
                }
                if (section.Body.Children.Count == 0 && doc.Sections.Count > 1)
                    section.Remove();
            }
        }

        private static Section NewSection(Document doc)
        {
            var section = (Section) doc.AppendChild(new Section(doc));
            section.AppendChild(new Body(doc));
            return section;
        }

        private static void Block(CompositeNode parent, OpenXmlElement element)
        {
            var doc = parent.Document;
            if (element is W.Paragraph source)
            {
                // Only the runs of a paragraph are read. Paragraph formatting such as alignment
                // and spacing is not kept in this stub, unlike Aspose.Words, which loads it with
                // the paragraph.
                var paragraph = (Paragraph) parent.AppendChild(new Paragraph(doc));
                foreach (var child in source.ChildElements)
                    Inline(paragraph, child);
            }
            else if (element is W.Table table)
            {
                var result = (Table) parent.AppendChild(new Table(doc));
                foreach (var sourceRow in table.Elements<W.TableRow>())
                {
                    var row = (Row) result.AppendChild(new Row(doc));
                    foreach (var sourceCell in sourceRow.Elements<W.TableCell>())
                    {
                        var cell = (Cell) row.AppendChild(new Cell(doc));
                        foreach (var child in sourceCell.ChildElements)
                            Block(cell, child);
                    }
                }
            }
            else if (element is W.SdtBlock block)
            {
                foreach (var child in block.SdtContentBlock?.ChildElements ?? Enumerable.Empty<OpenXmlElement>())
                    Block(parent, child);
            }
        }

        /// <summary>
        /// Runs are read with their text ("\f" for a page break, "\v" for a line break, "\t" for a
        /// tab) and their drawings' text boxes; containers such as fields, hyperlinks and content
        /// controls are read through.
        /// </summary>
        private static void Inline(Paragraph paragraph, OpenXmlElement element)
        {
            if (element is W.Run source)
            {
                // Only a drawing's text box is read. A picture gives no shape in this stub,
                // whereas Aspose.Words loads it as an image shape.
                foreach (var content in source.Elements<W.Drawing>().Select(d => d.Descendants<W.TextBoxContent>().FirstOrDefault()).Where(c => c != null))
                {
                    var box = (Shape) paragraph.AppendChild(new Shape(paragraph.Document, ShapeType.TextBox));
                    foreach (var child in content.ChildElements)
                        Block(box, child);
                }
                var text = string.Concat(source.ChildElements.Select(e => e is W.Text || e is W.DeletedText ? e.InnerText
                    : e is W.TabChar ? "\t" : e is W.Break br ? (br.Type?.Value == W.BreakValues.Page ? "\f" : "\v") : string.Empty));
                if (text.Length == 0)
                    return;
                var run = new Run(paragraph.Document, text);
                FontXml.Read(run.Font, source.RunProperties);
                paragraph.AppendChild(run);
                return;
            }
            if (element is W.ParagraphProperties)
                return;
            // Fields are read through like any other container, so a field arrives as plain runs
            // of its result; its code is not a Text element and is dropped. Aspose.Words keeps it
            // as a field.
            var before = paragraph.Children.Count;
            foreach (var child in element.ChildElements)
                Inline(paragraph, child);
            if (!(element is W.InsertedRun) && !(element is W.DeletedRun))
                return;
            foreach (var node in paragraph.Children.Skip(before).ToList())
                paragraph.Document.Revisions.Items.Add(element is W.InsertedRun
                    ? new Revision(RevisionType.Insertion, node.Remove)
                    : new Revision(RevisionType.Deletion, () => { }));
        }
    }
}
