// Stand-in for Aspose.Words written from the calls in src/: the builder that writes at a cursor in the document.
using System.IO;
using System.Linq;
using Aspose.Words.BuildingBlocks;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace Aspose.Words
{
    /// <summary>
    /// The cursor is always at the end of CurrentParagraph. Font is the builder's own run format,
    /// given to every run written; ParagraphFormat and CellFormat are those of the current
    /// paragraph and cell.
    /// </summary>
    public class DocumentBuilder
    {
        private Table _table;
        private Row _row;
        private Paragraph _afterTable;

        public DocumentBuilder(Document doc)
        {
            Document = doc;
            MoveToDocumentEnd();
        }

        public Document Document { get; }
        public Paragraph CurrentParagraph { get; private set; }
        public Font Font { get; } = new Font();
        public ParagraphFormat ParagraphFormat => CurrentParagraph.ParagraphFormat;
        public CellFormat CellFormat => Ancestor<Cell>(CurrentParagraph)?.CellFormat;
        public Section CurrentSection => Ancestor<Section>(CurrentParagraph);
        public PageSetup PageSetup => CurrentSection.PageSetup;

        private static T Ancestor<T>(Node node) where T : Node
        {
            while (node != null && !(node is T))
                node = node.ParentNode;
            return (T) node;
        }

        public void Write(string text)
        {
            Write(text, Font);
        }

        internal void Write(string text, Font font)
        {
            var run = new Run(Document, text ?? string.Empty);
            run.Font.Name = font.Name;
            run.Font.Size = font.Size;
            run.Font.Bold = font.Bold;
            run.Font.Italic = font.Italic;
            run.Font.Underline = font.Underline;
            run.Font.Color = font.Color;
            CurrentParagraph.AppendChild(run);
        }

        /// <summary>
        /// A paragraph break starts a new paragraph with the same format; a page break is written
        /// in the paragraph; a section break starts a section with the same page setup whose
        /// headers and footers follow the previous section's.
        /// </summary>
        public void InsertBreak(BreakType breakType)
        {
            switch (breakType)
            {
                case BreakType.ParagraphBreak:
                    var paragraph = CurrentParagraph.Follower();
                    var parent = CurrentParagraph.ParentNode;
                    parent.InsertAt(parent.Children.IndexOf(CurrentParagraph) + 1, paragraph);
                    CurrentParagraph = paragraph;
                    break;
                case BreakType.PageBreak:
                    Write("\f");
                    break;
                case BreakType.SectionBreakNewPage:
                    var current = CurrentSection;
                    var section = new Section(Document) { PageSetup = current.PageSetup.Clone() };
                    section.AppendChild(new Body(Document));
                    var first = section.Body.AppendChild(new Paragraph(Document));
                    Document.InsertAt(Document.Children.IndexOf(current) + 1, section);
                    CurrentParagraph = (Paragraph) first;
                    break;
            }
        }

        public void InsertField(FieldType fieldType, bool updateField)
        {
            // Without page layout, a field updated at insertion shows the first page: 1 of 1.
            // Word and LibreOffice compute both again when they lay the pages out.
            CurrentParagraph.AppendChild(new FieldNode(Document, fieldType, Font.Clone(), updateField ? "1" : string.Empty));
        }

        public Shape InsertImage(Stream stream)
        {
            var shape = new Shape(Document, ShapeType.Image) { WrapType = WrapType.Inline };
            shape.ImageData.SetImage(stream);
            CurrentParagraph.AppendChild(shape);
            return shape;
        }

        public void InsertNode(Node node)
        {
            CurrentParagraph.AppendChild(node);
        }

        /// <summary>
        /// Writes the HTML's text at the cursor as paragraphs and runs; with useBuilderFormatting
        /// the builder's font is the base that bold, italic and underline tags add to.
        /// </summary>
        public void InsertHtml(string html, bool useBuilderFormatting)
        {
            new HtmlImport(this, useBuilderFormatting ? Font : new Font()).Insert(html);
        }

        public void MoveTo(Node node)
        {
            CurrentParagraph = node as Paragraph ?? Ancestor<Paragraph>(node) ?? CurrentParagraph;
        }

        public void MoveToDocumentEnd()
        {
            var body = Document.LastSection.Body;
            CurrentParagraph = body.LastParagraph ?? (Paragraph) body.AppendChild(new Paragraph(Document));
        }

        public void MoveToHeaderFooter(HeaderFooterType type)
        {
            var story = CurrentSection.HeadersFooters[type];
            if (story == null)
                CurrentSection.HeadersFooters.Add(story = new HeaderFooter(Document, type));
            CurrentParagraph = story.FirstParagraph ?? (Paragraph) story.AppendChild(new Paragraph(Document));
        }

        /// <summary>
        /// The table goes before the current paragraph, where EndTable comes back to.
        /// </summary>
        public Table StartTable()
        {
            _afterTable = CurrentParagraph;
            _table = new Table(Document);
            _row = null;
            var parent = CurrentParagraph.ParentNode;
            parent.InsertAt(parent.Children.IndexOf(CurrentParagraph), _table);
            return _table;
        }

        /// <summary>
        /// Adds a cell to the row being built, formatted like the previous cell, and moves into it.
        /// </summary>
        public Cell InsertCell()
        {
            if (_row == null)
                _row = (Row) _table.AppendChild(new Row(Document));
            var previous = _row.Cells.LastOrDefault();
            var cell = new Cell(Document) { CellFormat = previous?.CellFormat.Clone() ?? new CellFormat() };
            _row.AppendChild(cell);
            CurrentParagraph = (Paragraph) cell.AppendChild(CurrentParagraph.Follower());
            return cell;
        }

        public Table EndTable()
        {
            CurrentParagraph = _afterTable;
            _row = null;
            return _table;
        }
    }
}
