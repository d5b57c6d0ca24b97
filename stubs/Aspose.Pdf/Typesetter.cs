// Stand-in for Aspose.Pdf written from the calls in src/: lays paragraphs out onto as many pages as they need and draws them with PdfSharpCore.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace Aspose.Pdf
{
    /// <summary>
    /// A part of a paragraph that is kept whole on one page: a line of text, a table row, an image. Its drawing
    /// gets the top left corner and a rewriting of text that fills in the page number and count. Pieces without
    /// drawing are spacing.
    /// </summary>
    internal sealed class Piece
    {
        public Piece(double height, Action<XGraphics, double, double, Func<string, string>> draw)
        {
            Height = height;
            Draw = draw;
        }

        public double Height { get; }
        public Action<XGraphics, double, double, Func<string, string>> Draw { get; }
    }

    internal struct Run
    {
        public Run(string text, XFont font, XBrush brush)
        {
            Text = text ?? string.Empty;
            Font = font;
            Brush = brush;
        }

        public string Text { get; }
        public XFont Font { get; }
        public XBrush Brush { get; }
    }

    internal static class Typesetter
    {
        private static readonly XGraphics Measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);

        /// <summary>
        /// Paragraphs one below the other, each with its margins.
        /// </summary>
        internal static List<Piece> Stack(IEnumerable<BaseParagraph> paragraphs, double width, HorizontalAlignment inherited)
        {
            var pieces = new List<Piece>();
            foreach (var paragraph in paragraphs)
            {
                var margin = paragraph.Margin;
                if (margin.Top > 0)
                    pieces.Add(new Piece(margin.Top, null));
                foreach (var piece in paragraph.Layout(width - margin.Left - margin.Right, inherited))
                {
                    pieces.Add(new Piece(piece.Height, (g, x, y, s) => piece.Draw?.Invoke(g, x + margin.Left, y, s)));
                }

                if (margin.Bottom > 0)
                    pieces.Add(new Piece(margin.Bottom, null));
            }

            return pieces;
        }

        internal static void Draw(IEnumerable<Piece> pieces, XGraphics graphics, double x, double y, Func<string, string> rewrite)
        {
            foreach (var piece in pieces)
            {
                piece.Draw?.Invoke(graphics, x, y, rewrite);
                y += piece.Height;
            }
        }

        /// <summary>
        /// Wraps runs into lines at spaces and line breaks; the runs of a line share its baseline, and the line is
        /// aligned when drawn, once its page number is known.
        /// </summary>
        internal static List<Piece> Text(IEnumerable<Run> runs, double width, HorizontalAlignment align)
        {
            var lines = new List<Piece>();
            var line = new List<Run>();
            double used = 0;
            XFont font = null;

            void Flush()
            {
                while (line.Count > 0 && line[line.Count - 1].Text.Trim().Length == 0)
                    line.RemoveAt(line.Count - 1);
                lines.Add(Line(line.ToArray(), width, align, font));
                line.Clear();
                used = 0;
            }

            foreach (var run in runs)
            {
                font = run.Font;
                var text = run.Text.Replace("\r\n", "\n").Replace('\r', '\n').Replace('\t', ' ');
                foreach (Match token in Regex.Matches(text, @"\n| +|[^ \n]+"))
                {
                    if (token.Value == "\n")
                    {
                        Flush();
                        continue;
                    }

                    var spaces = token.Value[0] == ' ';
                    if (spaces && line.Count == 0)
                        continue;
                    var tokenWidth = Measure.MeasureString(token.Value, run.Font).Width;
                    if (!spaces && used + tokenWidth > width && line.Any(r => r.Text.Trim().Length > 0))
                        Flush();
                    line.Add(new Run(token.Value, run.Font, run.Brush));
                    used += tokenWidth;
                }
            }

            if (line.Count > 0)
                Flush();
            return lines;
        }

        private static Piece Line(Run[] runs, double width, HorizontalAlignment align, XFont font)
        {
            var height = runs.Length == 0 ? font.GetHeight() : runs.Max(r => r.Font.GetHeight());
            var ascent = runs.Select(r => r.Font.Size * r.Font.Metrics.Ascent / r.Font.Metrics.UnitsPerEm).DefaultIfEmpty(0).Max();
            return new Piece(height, (g, x, y, rewrite) =>
            {
                var texts = runs.Select(r => rewrite(r.Text)).ToArray();
                var widths = texts.Select((t, i) => g.MeasureString(t, runs[i].Font).Width).ToArray();
                var free = width - widths.Sum();
                x += align == HorizontalAlignment.Center ? free / 2 : align == HorizontalAlignment.Right ? free : 0;
                for (var i = 0; i < runs.Length; i++)
                {
                    g.DrawString(texts[i], runs[i].Font, runs[i].Brush, new XPoint(x, y + ascent), XStringFormats.BaseLineLeft);
                    x += widths[i];
                }
            });
        }

        /// <summary>
        /// One sheet of paper: a page of the document, or a following one its paragraphs flowed onto.
        /// </summary>
        private sealed class Sheet
        {
            public Page Page;
            public bool First;
            public readonly List<Action<XGraphics, Func<string, string>>> Draws = new List<Action<XGraphics, Func<string, string>>>();
        }

        /// <summary>
        /// Lays every page out onto sheets, then draws each sheet on a PDF page with $p and $P filled in where
        /// page numbers belong: headers, footers and the floating boxes of imported pages.
        /// </summary>
        internal static void Render(IEnumerable<Page> pages, PdfDocument pdf)
        {
            var sheets = new List<Sheet>();
            foreach (var page in pages)
                Paginate(page, sheets);

            var forms = new Dictionary<byte[], XPdfForm>();
            var count = sheets.Count.ToString(CultureInfo.InvariantCulture);
            for (var i = 0; i < sheets.Count; i++)
            {
                var sheet = sheets[i];
                var imported = sheet.First ? sheet.Page.Imported : null;
                var pdfPage = pdf.AddPage();
                pdfPage.Width = XUnit.FromPoint(sheet.Page.PageInfo.ShownWidth);
                pdfPage.Height = XUnit.FromPoint(sheet.Page.PageInfo.ShownHeight);
                var number = (i + 1).ToString(CultureInfo.InvariantCulture);
                Func<string, string> rewrite = t => t.Replace("$p", number).Replace("$P", count);
                using (var graphics = XGraphics.FromPdfPage(pdfPage, XGraphicsPdfPageOptions.Append))
                {
                    if (imported != null)
                    {
                        XPdfForm form;
                        if (!forms.TryGetValue(imported.Pdf, out form))
                            forms[imported.Pdf] = form = XPdfForm.FromStream(new MemoryStream(imported.Pdf));
                        form.PageNumber = imported.Number;
                        graphics.DrawImage(form, 0, 0);
                    }

                    foreach (var draw in sheet.Draws)
                        draw(graphics, rewrite);
                }
            }
        }

        private static void Paginate(Page page, List<Sheet> sheets)
        {
            var info = page.PageInfo;
            var margin = info.Margin;
            double left = margin.Left, top = margin.Top, bottom = info.ShownHeight - margin.Bottom, width = info.ShownWidth - margin.Left - margin.Right;
            var header = HeaderFooter(page.Header, info.ShownWidth, 0);
            var footer = HeaderFooter(page.Footer, info.ShownWidth, bottom);
            Sheet sheet = null;
            var y = top;
            Func<string, string> asWritten = t => t;

            void NewSheet()
            {
                sheet = new Sheet { Page = page, First = sheet == null };
                sheets.Add(sheet);
                sheet.Draws.AddRange(new[] { header, footer }.Where(d => d != null));
                y = top;
            }

            NewSheet();
            foreach (var paragraph in page.Paragraphs)
            {
                var box = paragraph as FloatingBox;
                if (box != null)
                {
                    // src/ puts floating boxes on an imported page only as its header and footer.
                    var content = box.Layout(width, HorizontalAlignment.Left);
                    sheet.Draws.Add((g, s) => Draw(content, g, left + box.Left, top + box.Top, page.Imported != null ? s : asWritten));
                    continue;
                }

                foreach (var piece in Stack(new[] { paragraph }, width, HorizontalAlignment.Left))
                {
                    if (piece.Draw != null && y + piece.Height > bottom + 0.01 && y > top)
                        NewSheet();
                    var at = y;
                    sheet.Draws.Add((g, s) => piece.Draw?.Invoke(g, left, at, asWritten));
                    y += piece.Height;
                }
            }
        }

        /// <summary>
        /// A header starts its own top margin below the page top; a footer starts its top margin below the top of
        /// the page's bottom margin. Both are indented by their left and right margins.
        /// </summary>
        private static Action<XGraphics, Func<string, string>> HeaderFooter(HeaderFooter value, double pageWidth, double top)
        {
            if (value == null)
                return null;
            var pieces = Stack(value.Paragraphs, pageWidth - value.Margin.Left - value.Margin.Right, HorizontalAlignment.Left);
            double x = value.Margin.Left, y = top + value.Margin.Top;
            return (g, s) => Draw(pieces, g, x, y, s);
        }
    }
}
