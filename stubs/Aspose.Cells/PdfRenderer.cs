// Stand-in for Aspose.Cells written from the calls in src/: a plain PDF renderer, each sheet's cells as a text grid, with PdfSharpCore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Cells.Rendering;
using ClosedXML.Excel;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace Aspose.Cells
{
    /// <summary>
    /// Lays each sheet's used cells (A1 to the last used cell, hidden rows and columns left out)
    /// on pages of its paper size, orientation and margins; the print-title rows and columns are
    /// repeated on every page, and pages run down, then across. FitToPagesWide/Tall shrink the
    /// grid to at most that many pages (0: no limit); with a percent scale, the sheet's scale applies.
    /// </summary>
    internal static class PdfRenderer
    {
        private const string FontFamily = "Liberation Sans";
        
        private static readonly Dictionary<XLPaperSize, XSize> Papers = new Dictionary<XLPaperSize, XSize>
        {
            { XLPaperSize.LetterPaper, new XSize(612, 792) },
            { XLPaperSize.LegalPaper, new XSize(612, 1008) },
            { XLPaperSize.A3Paper, new XSize(842, 1191) },
            { XLPaperSize.A4Paper, new XSize(595, 842) },
            { XLPaperSize.A5Paper, new XSize(420, 595) },
        };

        internal static void Render(Workbook workbook, Stream stream, PdfSaveOptions options)
        {
            var document = new PdfDocument();
            document.Options.CompressContentStreams = options.PdfCompression != PdfCompressionCore.None;
            foreach (Worksheet sheet in workbook.Worksheets)
            {
                RenderSheet(document, sheet);
            }
            if (document.PageCount == 0)
            {
                document.AddPage();
            }
            document.Save(stream, false);
        }

        private static void RenderSheet(PdfDocument document, Worksheet sheet)
        {
            var xl = sheet.Xl;
            var lastRow = xl.LastRowUsed(XLCellsUsedOptions.AllContents);
            var lastColumn = xl.LastColumnUsed(XLCellsUsedOptions.AllContents);
            if (lastRow == null || lastColumn == null)
            {
                return;
            }
            var setup = sheet.PageSetup;
            var paper = Papers.ContainsKey(setup.Xl.PaperSize) ? Papers[setup.Xl.PaperSize] : Papers[XLPaperSize.A4Paper];
            if (setup.Xl.PageOrientation == XLPageOrientation.Landscape)
            {
                paper = new XSize(paper.Height, paper.Width);
            }
            var margins = setup.Xl.Margins;
            double left = margins.Left * 72, top = margins.Top * 72;
            double width = paper.Width - left - margins.Right * 72, height = paper.Height - top - margins.Bottom * 72;

            var rows = Enumerable.Range(1, lastRow.RowNumber()).Where(r => !xl.Row(r).IsHidden).ToList();
            var columns = Enumerable.Range(1, lastColumn.ColumnNumber()).Where(c => !xl.Column(c).IsHidden).ToList();
            var titleRows = rows.Where(r => r >= setup.Xl.FirstRowToRepeatAtTop && r <= setup.Xl.LastRowToRepeatAtTop).ToList();
            var titleColumns = columns.Where(c => c >= setup.Xl.FirstColumnToRepeatAtLeft && c <= setup.Xl.LastColumnToRepeatAtLeft).ToList();
            var bodyRows = rows.Except(titleRows).ToList();
            var bodyColumns = columns.Except(titleColumns).ToList();
            Func<int, double> rowHeight = r => xl.Row(r).Height;
            Func<int, double> columnWidth = c => Math.Round(xl.Column(c).Width * 7 + 5) * 0.75;
            double titleHeight = titleRows.Sum(rowHeight), titleWidth = titleColumns.Sum(columnWidth);

            double scale = setup.IsPercentScale ? setup.Xl.Scale / 100.0 : 1;
            if (!setup.IsPercentScale && setup.Xl.PagesWide > 0)
            {
                scale = Math.Min(scale, setup.Xl.PagesWide * width / (setup.Xl.PagesWide * titleWidth + bodyColumns.Sum(columnWidth)));
            }
            if (!setup.IsPercentScale && setup.Xl.PagesTall > 0)
            {
                scale = Math.Min(scale, setup.Xl.PagesTall * height / (setup.Xl.PagesTall * titleHeight + bodyRows.Sum(rowHeight)));
            }

            foreach (var columnBand in Bands(bodyColumns, columnWidth, width / scale - titleWidth))
            {
                foreach (var rowBand in Bands(bodyRows, rowHeight, height / scale - titleHeight))
                {
                    var page = document.AddPage();
                    page.Width = paper.Width;
                    page.Height = paper.Height;
                    using (var graphics = XGraphics.FromPdfPage(page))
                    {
                        double y = top;
                        foreach (var row in titleRows.Concat(rowBand))
                        {
                            double x = left, h = rowHeight(row) * scale;
                            foreach (var column in titleColumns.Concat(columnBand))
                            {
                                double w = columnWidth(column) * scale;
                                DrawCell(graphics, xl.Cell(row, column), new XRect(x, y, w, h), scale, sheet.Workbook.Settings.CultureInfo);
                                x += w;
                            }
                            y += h;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits the rows or columns into runs that fit the room; one that alone is larger gets
        /// a run of its own.
        /// </summary>
        private static IEnumerable<List<int>> Bands(List<int> items, Func<int, double> size, double room)
        {
            var band = new List<int>();
            double used = 0;
            foreach (var item in items)
            {
                double s = size(item);
                if (band.Count > 0 && used + s > room + 0.01)
                {
                    yield return band;
                    band = new List<int>();
                    used = 0;
                }
                band.Add(item);
                used += s;
            }
            if (band.Count > 0)
            {
                yield return band;
            }
        }

        private static void DrawCell(XGraphics graphics, IXLCell cell, XRect rect, double scale, System.Globalization.CultureInfo culture)
        {
            // Every cell gets a light grey frame here, whether or not the sheet prints gridlines;
            // Aspose.Cells draws gridlines only when the page setup asks for them.
            graphics.DrawRectangle(new XPen(XColors.LightGray, 0.25), rect);
            // Only the formatted text is drawn: fills, cell borders, font colours and pictures are
            // not, whereas Aspose.Cells renders them.
            var text = cell.GetFormattedString(culture);
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var style = (cell.Style.Font.Bold ? XFontStyle.Bold : XFontStyle.Regular) | (cell.Style.Font.Italic ? XFontStyle.Italic : XFontStyle.Regular);
            // Every cell uses the one family in FontFamily, keeping only its size, bold and
            // italic, while Aspose.Cells draws with the cell's own font.
            var font = new XFont(FontFamily, Math.Max(1, cell.Style.Font.FontSize * scale), style);
            var state = graphics.Save();
            graphics.IntersectClip(rect);
            var inner = new XRect(rect.X + 1.5 * scale, rect.Y, Math.Max(0, rect.Width - 3 * scale), rect.Height);
            // Numbers sit at the right and all else at the left, whatever alignment the cell sets;
            // Aspose.Cells follows the cell's horizontal and vertical alignment.
            graphics.DrawString(text, font, XBrushes.Black, inner, cell.DataType == XLDataType.Number ? XStringFormats.CenterRight : XStringFormats.CenterLeft);
            graphics.Restore(state);
        }
    }
}
