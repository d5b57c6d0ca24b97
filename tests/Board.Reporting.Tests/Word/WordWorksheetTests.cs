/*
 * Checks the Word table that AsposeWordDocument writes for a worksheet opened with BeginWorksheet.
 * Each test fills cells, ranges, pictures and check boxes through IWordWorksheet and disposes the
 * worksheet. It then adds a text source and reads the saved body back with the Open XML SDK. The
 * culture passed to BeginWorksheet decides how numbers are formatted. The tests check the table
 * layout, its rows and cell properties, and what follows the table.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Board.Reporting.Excel;
using Board.Reporting.Report;
using Board.Reporting.Word;
using Board.Reporting.Word.Aspose;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Board.Reporting.Tests.Word
{
    public class WordWorksheetTests
    {
        /// <summary>
        /// Builds one worksheet, then a text source, and reads the saved body back.
        /// </summary>
        private static W.Body Worksheet(Action<IWordWorksheet> fill, CultureInfo culture = null)
        {
            var document = new AsposeWordDocument(new PaperReportSectionSettings());
            // Disposing the worksheet ends it; the text source is added only afterwards, so the
            // table is followed by further content.
            using (var worksheet = document.BeginWorksheet(culture))
                fill(worksheet);
            document.Add(new ReportTextSource { Text = "After" });
            using (var stream = document.Save())
            using (var package = WordprocessingDocument.Open(stream, false))
                return (W.Body) package.MainDocumentPart.Document.Body.CloneNode(true);
        }

        [Fact]
        public void Worksheet_LastKeepsTheParagraphAfterItOnASecondSave()
        {
            var document = new AsposeWordDocument();
            // Here the worksheet is the only source, with nothing added after it.
            using (var worksheet = document.BeginWorksheet())
                worksheet.GetCell(1, 1).Value = "A";
            // The first save's stream is discarded. Only the second save is checked, and it must
            // still have a paragraph right before the body's last child.
            document.Save().Dispose();
            using (var stream = document.Save())
            using (var package = WordprocessingDocument.Open(stream, false))
                Assert.IsType<W.Paragraph>(package.MainDocumentPart.Document.Body.LastChild.PreviousSibling());
        }

        [Fact]
        public void Worksheet_WritesAFormattedTableFollowedByTheNextSource()
        {
            var body = Worksheet(sheet =>
            {
                var header = sheet.Range[sheet.GetCell(1, 1), sheet.GetCell(1, 2)];
                header.Value = "Title";
                header.Merge();
                // Freezing one row is expected to mark the first table row as a repeating header
                // row.
                sheet.FreezePanes(1, 0);
                var value = sheet.GetCell(2, 1);
                value.NumberFormat = "#,##0.00";
                // With de-DE and '#,##0.00', 1234.5 is shown as '1.234,50'.
                value.Value = 1234.5;
                value.Font.Name = "Liberation Sans";
                value.Font.Bold = true;
                value.Font.Size = 10;
                value.Font.Color = Color.Red;
                value.Interior.Color = Color.LightGray;
                value.Borders.LineStyle = BorderStyle.Continuous;
                // A thick bottom weight is written as a double border, while the other sides stay
                // single.
                value.Borders[BorderIndex.Bottom].Weight = BorderWeight.Thick;
                value.HorizontalAlignment = HorizontalAlignment.Right;
                value.VerticalAlignment = VerticalAlignment.Center;
                value.WrapText = false;
                // Width and height are written at 15 twips per unit, so 120 becomes 1800 and 30
                // becomes 450.
                value.Width = 120;
                value.Height = 30;
                // The picture spans rows 4 and 5 of column 1. It is then resized to half of its 64
                // by 48 original, which OriginalWidth and OriginalHeight still report.
                var picture = sheet.Pictures.Add(sheet.Range[sheet.GetCell(4, 1), sheet.GetCell(5, 1)], TempFolderTests.Png(64, 48, Color.SteelBlue));
                picture.Width = 32;
                picture.Height = 24;
                Assert.Equal(new[] { 64, 48 }, new[] { picture.OriginalWidth, picture.OriginalHeight });
                sheet.CheckBoxes.Add(sheet.Range[sheet.GetCell(4, 2), sheet.GetCell(5, 2)], 16, 16).Value = true;
                // Autofit on the check-box cell is expected to give that cell an automatic width.
                sheet.GetCell(4, 2).Autofit();
                // Hiding row 3 gives that row an exact height.
                sheet.GetCell(3, 1).HideRows();
                sheet.FitMode = WordWorksheetFitMode.FixedColumnWidth;
            }, new CultureInfo("de-DE"));

            var table = body.Elements<W.Table>().Single();
            Assert.Equal(W.TableLayoutValues.Fixed, table.GetFirstChild<W.TableProperties>().TableLayout.Type.Value);
            var rows = table.Elements<W.TableRow>().ToList();
            // Five rows in total: the merged title, the value row, the hidden row, and the two
            // rows spanned by the picture and check box.
            Assert.Equal(5, rows.Count);
            Assert.NotNull(rows[0].TableRowProperties.GetFirstChild<W.TableHeader>());
            var title = rows[0].Elements<W.TableCell>().Single();
            Assert.Equal(("Title", 2), (title.InnerText, title.TableCellProperties.GridSpan.Val.Value));

            var cell = rows[1].Elements<W.TableCell>().First();
            var run = cell.Descendants<W.Run>().Single();
            Assert.Equal("1.234,50", run.InnerText);
            // 10 pt is stored as '20' half-points; FF0000 is Color.Red.
            Assert.Equal(("Liberation Sans", "20", "FF0000"), (run.RunProperties.RunFonts.Ascii.Value, run.RunProperties.FontSize.Val.Value, run.RunProperties.Color.Val.Value));
            Assert.NotNull(run.RunProperties.Bold);
            var properties = cell.TableCellProperties;
            // D3D3D3 is Color.LightGray.
            Assert.Equal("D3D3D3", properties.Shading.Fill.Value);
            Assert.Equal(W.BorderValues.Single, properties.TableCellBorders.TopBorder.Val.Value);
            Assert.Equal(W.BorderValues.Double, properties.TableCellBorders.BottomBorder.Val.Value);
            Assert.Equal(W.JustificationValues.Right, cell.Descendants<W.Justification>().Single().Val.Value);
            Assert.Equal(W.TableVerticalAlignmentValues.Center, properties.TableCellVerticalAlignment.Val.Value);
            Assert.NotNull(properties.NoWrap);
            Assert.Equal("1800", properties.TableCellWidth.Width.Value);
            var height = rows[1].TableRowProperties.GetFirstChild<W.TableRowHeight>();
            Assert.Equal((450u, W.HeightRuleValues.AtLeast), (height.Val.Value, height.HeightType.Value));
            Assert.Equal(W.HeightRuleValues.Exact, rows[2].TableRowProperties.GetFirstChild<W.TableRowHeight>().HeightType.Value);

            foreach (var row in rows.Skip(3))
            {
                // Each row of the spanned range gets its own picture, 32 px × 9525 = 304800 EMU
                // wide, and its own box showing the checked ballot-box character.
                Assert.Equal(304800, row.Elements<W.TableCell>().First().Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().Single().Cx.Value);
                Assert.Equal("\u2612", row.Elements<W.TableCell>().ElementAt(1).Descendants<W.SdtRun>().Single().InnerText);
            }
            var checkBox = rows[3].Elements<W.TableCell>().ElementAt(1);
            Assert.Equal(W.TableWidthUnitValues.Auto, checkBox.TableCellProperties.TableCellWidth.Type.Value);

            Assert.IsType<W.Table>(body.ChildElements.First());
            // An empty paragraph separates the table from the next source's 'After'.
            Assert.Equal(new[] { string.Empty, "After" }, body.Elements<W.Paragraph>().Select(p => p.InnerText));
        }

        [Theory]
        [InlineData(5, "@", "5")]
        [InlineData("North", "\"Area: \"@", "Area: North")]
        [InlineData("North", "0.00", "")]
        [InlineData(null, "@", "")]
        public void Value_FormatsByNumberFormat(object value, string format, string expected)
        {
            var body = Worksheet(sheet =>
            {
                var cell = sheet.GetCell(1, 1);
                cell.Value = value;
                cell.NumberFormat = format;
            }, CultureInfo.InvariantCulture);

            Assert.Equal(expected, body.Elements<W.Table>().Single().Descendants<W.TableCell>().Single().InnerText);
        }

        [Fact]
        public void GetCell_GrowsTheTableAndNeverShrinksIt()
        {
            var body = Worksheet(sheet =>
            {
                // GetCell(3, 2) and then GetCell(1, 4) grow the table to 3 rows by 4 columns; the
                // later GetCell(1, 1) does not shrink it.
                sheet.GetCell(3, 2);
                sheet.GetCell(1, 4);
                sheet.GetCell(1, 1);
            });

            var rows = body.Elements<W.Table>().Single().Elements<W.TableRow>().ToList();
            Assert.Equal(new[] { 4, 4, 4 }, rows.Select(r => r.Elements<W.TableCell>().Count()));
            // Every row is kept from splitting across pages.
            Assert.All(rows, r => Assert.NotNull(r.TableRowProperties.GetFirstChild<W.CantSplit>()));
            var padding = rows[2].Elements<W.TableCell>().Last().TableCellProperties.TableCellBorders;
            // The last cell of row 3, added when the table widened to four columns, has its left
            // border set to nil.
            Assert.Equal(W.BorderValues.Nil, padding.LeftBorder.Val.Value);
        }
    }
}
