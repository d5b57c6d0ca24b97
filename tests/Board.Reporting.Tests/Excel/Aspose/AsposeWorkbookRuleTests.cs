/*
 * Pins down the rules the workbook wrapper rests on: one-based indexing, the mapping of border
 * weights and styles, splitting long document properties into pieces, conditional formats after
 * delete and save, quoting in names, and PDF fitting. Each test acts through the wrapper's
 * interfaces. It then reads the result back through the wrapper, or from the written file with
 * ClosedXML, the Open XML SDK or PdfPig.
 */
using System.Linq;
using Board.Reporting.Excel;
using Board.Reporting.Excel.Aspose;
using Board.Reporting.Pdf;
using Board.Reporting.Report;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using UglyToad.PdfPig;
using Xunit;

namespace Board.Reporting.Tests.Excel.Aspose
{
    /// <summary>
    /// The rules the jobs rest on.
    /// </summary>
    public partial class AsposeWorkbookTests
    {
        /// <summary>
        /// A new book holds one sheet, so the added one is number 2. Its cell (2, 3) must land in
        /// C2 of the saved file, with the integer 5 read back as 5.0.
        /// </summary>
        [Fact]
        public void Indexes_OneBasedCallsReachZeroBasedCells()
        {
            var path = PathOf("index.xlsx");
            using (var book = new AsposeWorkbook())
            {
                book.Worksheets.Add("Second").GetCell(2, 3).Value = 5;
                var single = book.Worksheets[2].GetCell(2, 3).GetValue();
                // Even one cell comes back as a two-dimensional array, with both dimensions
                // running from 1 to 1, so callers index it as [1, 1].
                Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { single.GetLowerBound(0), single.GetUpperBound(0), single.GetLowerBound(1), single.GetUpperBound(1) });
                Assert.Equal(5.0, single[1, 1]);
                book.Save(path);
            }
            using (var saved = new XLWorkbook(path))
            {
                Assert.Equal(5.0, saved.Worksheet("Second").Cell("C2").Value.GetNumber());
            }
        }

        /// <summary>
        /// A width of 0 gives no weight and no line. Widths 0.5, 1.5 and 2.5 give Thin, Medium and
        /// Thick with a continuous line. The left edge stands for every edge of the 2 by 2 range.
        /// </summary>
        [Theory]
        [InlineData(0.0, BorderWeight.None, BorderStyle.None)]
        [InlineData(0.5, BorderWeight.Thin, BorderStyle.Continuous)]
        [InlineData(1.5, BorderWeight.Medium, BorderStyle.Continuous)]
        [InlineData(2.5, BorderWeight.Thick, BorderStyle.Continuous)]
        public void Borders_WeightDoubleGoesThroughTheTable(double width, BorderWeight weight, BorderStyle style)
        {
            using (var book = new AsposeWorkbook())
            {
                var range = Area(book.Worksheets[1], 2, 2, 3, 3);
                range.Borders.WeightDouble = width;
                Assert.Equal(weight, range.Borders.Weight);
                Assert.Equal(style, range.Borders[BorderIndex.Left].LineStyle);
            }
        }

        [Fact]
        public void Borders_LineStyleKeepsVisibleEdges_UnlistedAndMixedReadAsNone()
        {
            var path = PathOf("borders.xlsx");
            using (var source = new XLWorkbook())
            {
                source.AddWorksheet("Sheet1").Cell("A1").Style.Border.TopBorder = XLBorderStyleValues.Dashed;
                source.SaveAs(path);
            }
            using (var book = new AsposeWorkbook().Load(path))
            {
                var dashed = book.Worksheets[1].GetCell(1, 1).Borders[BorderIndex.Top];
                // Dashed, written by ClosedXML, is not among the styles the wrapper maps, so it
                // reads as None. Giving it a continuous line then reports a thin weight.
                Assert.Equal(BorderStyle.None, dashed.LineStyle);
                dashed.LineStyle = BorderStyle.Continuous;
                Assert.Equal(BorderWeight.Thin, dashed.Weight);

                var range = Area(book.Worksheets[1], 3, 2, 4, 3);
                range.Borders.Weight = BorderWeight.Thick;
                range.Borders.LineStyle = BorderStyle.Continuous;
                Assert.Equal(BorderWeight.Thick, range.Borders.Weight);
                // Once the top edge alone turns thin, the edges disagree, and the range-wide
                // weight reads None rather than either value.
                range.Borders[BorderIndex.Top].Weight = BorderWeight.Thin;
                Assert.Equal(BorderWeight.None, range.Borders.Weight);
                // Setting None on the whole range clears the right edge too, not only the edge
                // changed above.
                range.Borders.LineStyle = BorderStyle.None;
                Assert.Equal(BorderStyle.None, range.Borders[BorderIndex.Right].LineStyle);
            }
        }

        /// <summary>
        /// The 600 characters are stored as Long-1 and Long-2 of 255 each, plus Long-3 with the
        /// other 90. A short value later reads back whole. An empty one removes the property, so
        /// Contains is false and Get gives null.
        /// </summary>
        [Fact]
        public void DocumentProperties_PiecesOf255_StalePiecesGo_EmptyStoresNothing()
        {
            var path = PathOf("pieces.xlsx");
            using (var book = new AsposeWorkbook())
            {
                var properties = book.CustomDocumentProperties;
                properties.Set("Long", new string('a', 600), s => s);
                book.Save(path);
                using (var saved = new XLWorkbook(path))
                {
                    // Sorting the names makes the check independent of the order in which the file
                    // lists its properties.
                    Assert.Equal(new[] { "Long-1:255", "Long-2:255", "Long-3:90" }, saved.CustomProperties.Select(p => p.Name + ":" + ((string)p.Value).Length).OrderBy(n => n));
                }
                properties.Set("Long", "short", s => s);
                Assert.Equal("short", properties.Get<string>("Long", s => s));
                properties.Set("Long", "", s => s);
                Assert.False(properties.Contains("Long"));
                Assert.Null(properties.Get<string>("Long", s => s));
            }
        }

        /// <summary>
        /// The data bar on C1:C5 is written by the first save and deleted before Reload saves
        /// again. The final file must therefore lose it, yet keep the between and expression rules
        /// loaded from the source.
        /// </summary>
        [Fact]
        public void FormatConditions_DeletedDataBarLeavesTheFile_LoadedRulesAndFormulasStay()
        {
            var path = PathOf("rules.xlsx");
            using (var source = new XLWorkbook())
            {
                var sheet = source.AddWorksheet("Sheet1");
                sheet.Range("A1:A5").AddConditionalFormat().WhenBetween("1", "5").Font.Bold = true;
                sheet.Range("B1:B5").AddConditionalFormat().WhenIsTrue("=A1>2").Font.Italic = true;
                source.SaveAs(path);
            }
            using (var book = new AsposeWorkbook().Load(path))
            {
                var range = Area(book.Worksheets[1], 1, 3, 5, 3);
                range.FormatConditions.AddDatabar();
                book.Save(path);
                range.FormatConditions.Delete();
                range.FormatConditions.AddCellValue(FormatConditionOperator.Equal, "=$H$1");
                using (var loaded = Reload(book, path))
                {
                    Assert.Equal("=$H$1", loaded.Worksheets[1].GetCell(1, 1).FormatConditions.OfType<ICellValueCondition>().Single().Formula);
                }
            }
            using (var saved = SpreadsheetDocument.Open(path, false))
            {
                var xml = saved.WorkbookPart.WorksheetParts.Single().Worksheet.OuterXml;
                Assert.DoesNotContain("dataBar", xml);
                // The between rule loaded from the source keeps priority 1 and its operator
                // through load and save.
                Assert.Contains("priority=\"1\" operator=\"between\"", xml);
                Assert.Contains("type=\"expression\"", xml);
            }
        }

        /// <summary>
        /// A sheet name without spaces appears bare, against the quoted 'Sales Data' in the names
        /// test; both use absolute addresses.
        /// </summary>
        [Fact]
        public void Names_SheetNamesWithoutSpacesStayUnquoted()
        {
            using (var book = new AsposeWorkbook())
            {
                book.Worksheets[1].Name = "Sales";
                Assert.Equal("=Sales!$A$1:$B$2", book.Names.Add("Area", Area(book.Worksheets[1], 1, 1, 2, 2)).Value);
            }
        }

        /// <summary>
        /// The test prints a 150 by 30 block on A5 landscape. Without fitting, it spreads over
        /// pages, some of which lack column 30. FitToPage gives one page. FitColsToPage gives more
        /// than one page but puts column 30 on each.
        /// </summary>
        [Theory]
        [InlineData(PdfWorkbookFitMode.None, false, false)]
        [InlineData(PdfWorkbookFitMode.FitToPage, true, true)]
        [InlineData(PdfWorkbookFitMode.FitColsToPage, false, true)]
        public void SaveToPdf_SectionFitModesAndPrintTitles(PdfWorkbookFitMode mode, bool onePage, bool allColumnsOnEachPage)
        {
            using (var book = new AsposeWorkbook())
            {
                var sheet = book.Worksheets[1];
                Area(sheet, 1, 1, 150, 30).Value = "c";
                sheet.GetCell(1, 1).Value = "Corner";
                sheet.GetCell(1, 30).Value = "Last";
                sheet.FreezePanes(1, 1);
                var settings = new PaperReportSectionSettings { PageSize = ReportPageSize.A5, Landscape = true, Margin = new ReportMargin { Left = 2, Top = 2, Right = 2, Bottom = 2 } };
                using (var stream = book.SaveToPdf(settings, mode))
                using (var pdf = PdfDocument.Open(stream))
                {
                    var pages = pdf.GetPages().ToList();
                    Assert.Equal(onePage, pages.Count == 1);
                    // The frozen first row and column are expected to repeat as print titles, so
                    // Corner must appear on every page.
                    Assert.All(pages, page => Assert.Contains("Corner", page.Text));
                    // A5 is about 420 by 595 points, so landscape pages are 595 wide and 420 high.
                    Assert.All(pages, page => Assert.Equal(new[] { 595, 420 }, new[] { (int)page.Width, (int)page.Height }));
                    // The margin of 2 is read as centimetres: 2 × 72 / 2.54 ≈ 56.7 points, and no
                    // letter may start left of that.
                    Assert.All(pages, page => Assert.True(page.Letters.Min(l => l.GlyphRectangle.Left) >= 2 * 72 / 2.54));
                    Assert.Equal(allColumnsOnEachPage, pages.All(page => page.Text.Contains("Last")));
                }
            }
        }
    }
}
