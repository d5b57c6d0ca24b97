/*
 * Exercises the workbook wrapper job by job through its interfaces, as a caller would: sheets,
 * values, formatting, conditional formats, validation, names, properties, pictures and check
 * boxes, data table import and application settings. Round trips go through Reload, which saves to
 * a file and opens it in a fresh workbook, so checks read what the file holds. Some tests also
 * open the written file with ClosedXML to confirm it apart from the wrapper. Rows and columns are
 * one-based throughout, and Area picks a range by its two corner cells.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using Board.Reporting.Excel;
using Board.Reporting.Excel.Aspose;
using ClosedXML.Excel;
using Xunit;

namespace Board.Reporting.Tests.Excel.Aspose
{
    /// <summary>
    /// One test a job, through AsposeWorkbook as a caller uses it.
    /// </summary>
    public partial class AsposeWorkbookTests : TempFolderTests
    {
        /// <summary>
        /// This is what GetValue returns for cells of a block that lie outside a smaller array
        /// assigned to it. The values test checks it for row 3 and column 3 of a 3 by 3 block
        /// filled from a 2 by 2 array.
        /// </summary>
        internal const int ErrorCode = -2146826246;

        /// <summary>
        /// Saves the open book to path and returns a new workbook loaded from that file. The caller
        /// disposes the returned one; the original stays open and usable.
        /// </summary>
        internal static IWorkbook Reload(IWorkbook book, string path)
        {
            book.Save(path);
            return new AsposeWorkbook().Load(path);
        }

        /// <summary>
        /// Builds the range spanned by two corner cells, each given by a one-based row and column.
        /// </summary>
        internal static IRange Area(IWorksheet sheet, int row1, int col1, int row2, int col2) => sheet.Cells[sheet.GetCell(row1, col1), sheet.GetCell(row2, col2)];

        [Fact]
        public void Sheets_AddFindRenameDeleteSaveAndLoad()
        {
            var path = PathOf("w1.xlsx");
            using (var book = new AsposeWorkbook())
            {
                Assert.Equal(1, book.Worksheets.Count);
                // An empty name is refused with ArgumentNullException, not only a null one.
                Assert.Throws<ArgumentNullException>(() => book.Worksheets.Add(""));
                book.Worksheets[1].Name = "First";
                book.Worksheets.Add("Data").GetCell(1, 1).Value = "kept";
                // Lookup by name ignores case.
                Assert.Equal("Data", book.Worksheets["data"].Name);
                // With two sheets, asking for index 4 leaves four sheets, so a sheet is also
                // created at 3 to fill the gap. That filler is the one deleted next.
                book.Worksheets.AddOrUpdate(4, "Fourth");
                Assert.Equal(4, book.Worksheets.Count);
                Assert.Equal("Fourth", book.Worksheets[4].Name);
                book.Worksheets[3].Delete();
                Assert.Equal(new[] { "First", "Data", "Fourth" }, book.Worksheets.Select(w => w.Name));
                // Save without a path returns a stream holding the workbook, which ClosedXML reads
                // directly.
                using (var stream = book.Save())
                using (var saved = new XLWorkbook(stream))
                {
                    Assert.Equal(3, saved.Worksheets.Count);
                }
                using (var loaded = Reload(book, path))
                {
                    Assert.Equal(new[] { "First", "Data", "Fourth" }, loaded.Worksheets.Select(w => w.Name));
                    Assert.Equal("kept", loaded.Worksheets["Data"].GetCell(1, 1).GetValue()[1, 1]);
                }
            }
        }

        [Fact]
        public void Values_ArrayPaddingFormulaClearAndRanges()
        {
            using (var book = new AsposeWorkbook())
            {
                var sheet = book.Worksheets[1];
                var block = Area(sheet, 1, 1, 3, 3);
                // A 2 by 2 array goes into a 3 by 3 range, and the third row and column get the
                // error value rather than blanks.
                block.Value = new object[,] { { 1, 2 }, { 3, 4 } };
                // A string starting with = is taken as a formula, so A4 holds 1 + 2 + 3 + 4 = 10.
                sheet.GetCell(4, 1).Value = "=SUM(A1:B2)";
                sheet.GetCell(4, 2).Value = "text";
                // Writing an empty string, or null below, clears the cell so that it reads back as
                // null.
                sheet.GetCell(4, 2).Value = "";
                sheet.GetCell(4, 3).Value = 7;
                sheet.GetCell(4, 3).Value = null;

                var values = Area(sheet, 1, 1, 4, 3).GetValue();
                Assert.Equal(1, values.GetLowerBound(0));
                Assert.Equal(1, values.GetLowerBound(1));
                // Integers written to cells read back as doubles.
                Assert.Equal(2.0, values[1, 2]);
                Assert.Equal(ErrorCode, values[1, 3]);
                Assert.Equal(ErrorCode, values[3, 1]);
                Assert.Equal(10.0, values[4, 1]);
                Assert.Null(values[4, 2]);
                Assert.Null(values[4, 3]);

                // The corners come with rows reversed, 3 then 2. The result is still the 2 by 2
                // block starting at row 2, column 2.
                var sub = block[sheet.GetCell(3, 2), sheet.GetCell(2, 3)];
                Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { sub.Row, sub.Column, sub.Rows.Count, sub.Columns.Count });
                Assert.Equal(4, sub.Count);
                // GetCell on a range is relative to its top-left cell: (2, 1) in a range starting
                // at (2, 2) is sheet cell (2 + 2 - 1, 2 + 1 - 1) = (3, 2).
                var cell = sub.GetCell(2, 1);
                Assert.Equal(new[] { 3, 2 }, new[] { cell.Row, cell.Column });
                // Sheet is the one-based position of the cell's worksheet.
                Assert.Equal(1, cell.Sheet);
                Assert.Equal("Sheet1", cell.Worksheet.Name);
            }
        }

        [Fact]
        public void Formatting_ReadsBackAndSurvivesSave()
        {
            var path = PathOf("w3.xlsx");
            using (var book = new AsposeWorkbook())
            {
                var sheet = book.Worksheets[1];
                var range = Area(sheet, 2, 2, 3, 3);
                range.Value = "a rather long text for autofit";
                range.Font.Name = "Liberation Serif";
                range.Font.Size = 14;
                range.Font.Bold = true;
                range.Font.Italic = true;
                range.Font.Color = Color.Blue;
                range.Interior.Color = Color.Yellow;
                range.Borders.Weight = BorderWeight.Medium;
                range.Borders[BorderIndex.Top].Color = Color.Red;
                range.HorizontalAlignment = HorizontalAlignment.Center;
                range.VerticalAlignment = VerticalAlignment.Top;
                range.WrapText = true;
                range.Locked = false;
                range.NumberFormat = "0.00";
                range.Width = 100;
                range.Height = 40;
                Area(sheet, 5, 1, 5, 2).Merge();
                Area(sheet, 6, 1, 7, 1).HideRows();
                sheet.GetCell(8, 6).Value = "a much longer text than the column";
                // Autofit with these arguments must widen column F past 64 to fit the long text in
                // F8.
                sheet.GetCell(8, 6).Autofit(false, true);
                Assert.True(sheet.GetCell(8, 6).Width > 64);
                var cell = sheet.GetCell(9, 1);
                cell.Value = 5;
                cell.Font.Bold = true;
                // ClearFormats drops the bold yet keeps the value 5; Clear below removes the value
                // as well.
                cell.ClearFormats();
                Assert.False(cell.Font.Bold);
                Assert.Equal(5.0, cell.GetValue()[1, 1]);
                cell.Clear();
                Assert.Null(cell.GetValue()[1, 1]);

                using (var loaded = Reload(book, path))
                {
                    var back = Area(loaded.Worksheets[1], 2, 2, 3, 3);
                    // Colors are compared as ARGB values, because Color equality also weighs
                    // whether a color is named. Recoloring the top edge leaves the range-wide
                    // weight at Medium, and setting a weight alone gave the edges a continuous
                    // line.
                    Assert.Equal(new object[] { "Liberation Serif", 14.0, true, true, Color.Blue.ToArgb(), Color.Yellow.ToArgb(), BorderWeight.Medium, BorderStyle.Continuous, Color.Red.ToArgb() },
                        new object[] { back.Font.Name, back.Font.Size, back.Font.Bold, back.Font.Italic, back.Font.Color.ToArgb(), back.Interior.Color.ToArgb(), back.Borders.Weight, back.Borders[BorderIndex.Bottom].LineStyle, back.Borders[BorderIndex.Top].Color.ToArgb() });
                    Assert.Equal(new object[] { HorizontalAlignment.Center, VerticalAlignment.Top, true, false, "0.00", 100, 40 },
                        new object[] { back.HorizontalAlignment, back.VerticalAlignment, back.WrapText, back.Locked, back.NumberFormat, back.Width, back.Height });
                }
                using (var saved = new XLWorkbook(path))
                {
                    Assert.Equal("A5:B5", saved.Worksheet(1).MergedRanges.Single().RangeAddress.ToString());
                    Assert.True(saved.Worksheet(1).Row(6).IsHidden && saved.Worksheet(1).Row(7).IsHidden);
                }
            }
        }

        /// <summary>
        /// Four rules of different kinds go on A1:A5. The icon set, added last, is moved to first
        /// priority, and the reload must then list it first.
        /// </summary>
        [Fact]
        public void ConditionalFormats_AddEnumeratePriorityAndDelete()
        {
            var path = PathOf("w4.xlsx");
            using (var book = new AsposeWorkbook())
            {
                var range = Area(book.Worksheets[1], 1, 1, 5, 1);
                var cellValue = range.FormatConditions.AddCellValue(FormatConditionOperator.Greater, 10);
                cellValue.Font.Bold = true;
                cellValue.Interior.Color = Color.Orange;
                range.FormatConditions.AddDatabar().Color = Color.Blue;
                var scale = range.FormatConditions.AddColorScale();
                // Criterion 1 becomes the fixed number 1, while criterion 2 only gets a color and
                // keeps the type it was created with.
                scale.ColorScaleCriteria[1].Type = ConditionValueType.ValueNumber;
                scale.ColorScaleCriteria[1].Value = 1;
                scale.ColorScaleCriteria[2].Color = Color.Green;
                var icons = range.FormatConditions.AddIconSet();
                icons.IconSet = IconSet.Arrows5;
                icons.ShowIconOnly = true;
                icons.IconCriteria[2].Type = ConditionValueType.ValueNumber;
                icons.IconCriteria[2].Value = 3;
                icons.IconCriteria[2].Operator = FormatConditionOperator.Greater;
                Assert.False(icons.HasFirstPriority());
                icons.SetFirstPriority();
                Assert.True(icons.HasFirstPriority());

                using (var loaded = Reload(book, path))
                {
                    var rules = loaded.Worksheets[1].GetCell(1, 1).FormatConditions.ToList();
                    Assert.Equal(4, rules.Count);
                    var first = Assert.IsAssignableFrom<IIconSetCondition>(rules[0]);
                    Assert.Equal(IconSet.Arrows5, first.IconSet);
                    Assert.True(first.ShowIconOnly);
                    Assert.Equal(3, first.IconCriteria[2].Value);
                    Assert.Equal(FormatConditionOperator.Greater, first.IconCriteria[2].Operator);
                    var rule = rules.OfType<ICellValueCondition>().Single();
                    Assert.Equal(FormatConditionOperator.Greater, rule.Operator);
                    // The integer 10 given when adding the rule comes back as the formula text
                    // "10".
                    Assert.Equal("10", rule.Formula);
                    Assert.True(rule.Font.Bold);
                    Assert.Equal(Color.Orange.ToArgb(), rule.Interior.Color.ToArgb());
                    Assert.Equal(5, rule.ReferTo.Rows.Count);
                    Assert.Equal(Color.Blue.ToArgb(), rules.OfType<IDatabarFormatCondition>().Single().Color.ToArgb());
                    var criteria = rules.OfType<IColorScaleCondition>().Single().ColorScaleCriteria;
                    Assert.Equal(ConditionValueType.ValueNumber, criteria[1].Type);
                    Assert.Equal(1, criteria[1].Value);
                    Assert.Equal(Color.Green.ToArgb(), criteria[2].Color.ToArgb());

                    // This deletion happens only in the loaded copy and is never saved, so the
                    // file still holds the icon set checked below.
                    Area(loaded.Worksheets[1], 1, 1, 5, 1).FormatConditions.Delete();
                    Assert.Empty(loaded.Worksheets[1].GetCell(1, 1).FormatConditions);
                }
                using (var saved = new XLWorkbook(path))
                {
                    // Criterion 2 is the icon set's second threshold; the first is the lowest icon's minimum.
                    Assert.Equal("3", saved.Worksheet(1).ConditionalFormats.Single(f => f.ConditionalFormatType == XLConditionalFormatType.IconSet).Values[2].Value);
                }
            }
        }

        /// <summary>
        /// Deleting validation from A1:A5, under a rule covering A1:A10, must shrink the rule to
        /// A6:A10 rather than drop it or leave it whole.
        /// </summary>
        [Fact]
        public void ValidationDelete_KeepsTheRestOfTheValidatedRange()
        {
            var path = PathOf("w4v.xlsx");
            using (var source = new XLWorkbook())
            {
                source.AddWorksheet("Sheet1").Range("A1:A10").CreateDataValidation().WholeNumber.Between(1, 5);
                source.SaveAs(path);
            }
            using (var book = new AsposeWorkbook().Load(path))
            {
                Area(book.Worksheets[1], 1, 1, 5, 1).Validation.Delete();
                book.Save(path);
            }
            using (var saved = new XLWorkbook(path))
            {
                var ranges = saved.Worksheet(1).DataValidations.SelectMany(v => v.Ranges).Select(r => r.RangeAddress.ToString());
                Assert.Equal(new[] { "A6:A10" }, ranges);
            }
        }

        [Fact]
        public void Names_AddEnumerateRefersToAndDelete()
        {
            using (var book = new AsposeWorkbook())
            {
                var sheet = book.Worksheets.Add("Sales Data");
                // A missing range raises ArgumentException, not ArgumentNullException as the empty
                // sheet name did.
                Assert.Throws<ArgumentException>(() => book.Names.Add("", sheet.GetCell(1, 1)));
                Assert.Throws<ArgumentException>(() => book.Names.Add("Total", null));
                book.Names.Add("Total", Area(sheet, 2, 2, 10, 4));
                Assert.Equal(1, book.Names.Count);
                var name = book.Names.Single();
                Assert.Equal("Total", name.Name);
                // The space in the sheet name forces single quotes around it.
                Assert.Equal("='Sales Data'!$B$2:$D$10", name.Value);
                // B2:D10 gives row 2 and column 2, with 10 - 2 + 1 = 9 rows and B to D = 3
                // columns. It is on sheet 2, since Sales Data follows the default sheet.
                Assert.Equal(new[] { 2, 2, 9, 3, 2 }, new[] { name.RefersToRange.Row, name.RefersToRange.Column, name.RefersToRange.Rows.Count, name.RefersToRange.Columns.Count, name.RefersToRange.Sheet });
                name.Delete();
                Assert.Equal(0, book.Names.Count);
            }
        }

        [Fact]
        public void Properties_DocumentAndSheet_SurviveSaveAndLoad()
        {
            var path = PathOf("w6.xlsx");
            // Its switch from x to y at character 300 falls inside the second 255-character piece,
            // characters 256 to 510. Pieces joined wrongly or left stale from the earlier 600 z
            // would therefore show.
            var text = new string('x', 300) + new string('y', 300);
            using (var book = new AsposeWorkbook())
            {
                book.CustomDocumentProperties.Set("Long", new string('z', 600), s => s);
                // A property named like a piece of Long must survive as its own property, even
                // after Long is rewritten.
                book.CustomDocumentProperties.Set("Long-Note", "n", s => s);
                book.CustomDocumentProperties.Set("Long", text, s => s);
                book.CustomDocumentProperties.Set("Gone", "1", s => s);
                // Leading zeros must survive, so the value has to stay text.
                book.CustomDocumentProperties.Set("Code", "0042", s => s);
                book.CustomDocumentProperties.Delete("Gone");
                book.Worksheets[1].CustomProperties.Set("Kind", "report", s => s);
                using (var loaded = Reload(book, path))
                {
                    Assert.True(loaded.CustomDocumentProperties.Contains("Long"));
                    Assert.False(loaded.CustomDocumentProperties.Contains("Gone"));
                    Assert.Equal(text, loaded.CustomDocumentProperties.Get<string>("Long", s => s));
                    Assert.Equal("n", loaded.CustomDocumentProperties.Get<string>("Long-Note", s => s));
                    Assert.Equal("0042", loaded.CustomDocumentProperties.Get<string>("Code", s => s));
                    Assert.Equal("report", loaded.Worksheets[1].CustomProperties.Get<string>("Kind", s => s));
                }
            }
        }

        [Fact]
        public void PicturesAndCheckBoxes_AtACell()
        {
            using (var book = new AsposeWorkbook())
            using (var image = new MemoryStream())
            {
                using (var bitmap = new Bitmap(40, 20))
                {
                    bitmap.Save(image, ImageFormat.Png);
                }
                image.Position = 0;
                var sheet = book.Worksheets[1];
                var picture = sheet.Pictures.Add(sheet.GetCell(2, 3), image);
                // Widening to 80 leaves the height at 20, so the size is not scaled in proportion.
                // OriginalWidth and OriginalHeight keep the image's 40 by 20.
                picture.Width = 80;
                picture.Left = 5;
                // The two numbers are the height and then the width, read back as Height 20 and
                // Width 60.
                var box = sheet.CheckBoxes.Add(sheet.GetCell(4, 2), 20, 60);
                box.Value = true;
                box.Color = Color.Red;

                var back = book.Worksheets[1].Pictures.Single();
                Assert.Equal(new[] { 2, 3 }, new[] { back.RefersTo.Row, back.RefersTo.Column });
                Assert.Equal(new[] { 40, 20, 80, 20, 5, 0 }, new[] { back.OriginalWidth, back.OriginalHeight, back.Width, back.Height, back.Left, back.Top });
                var found = book.Worksheets[1].CheckBoxes.Single();
                Assert.Equal(new[] { 4, 2, 60, 20 }, new[] { found.RefersTo.Row, found.RefersTo.Column, found.Width, found.Height });
                Assert.True(found.Value);
                // Before any save, the color reads back as Color.Red itself; after the reloads,
                // only its ARGB value is compared.
                Assert.Equal(Color.Red, found.Color);

                // Saved as form controls: Load, then Load and Save, keep them.
                sheet.CheckBoxes.Add(sheet.GetCell(6, 2), 20, 60);
                // Both round trips write the same file, the second while the first loaded copy is
                // still open. The boxes come back in the order they were added, checked and then
                // unchecked.
                using (var loaded = Reload(book, PathOf("w7.xlsx")))
                using (var again = Reload(loaded, PathOf("w7.xlsx")))
                {
                    var kept = again.Worksheets[1].CheckBoxes.ToList();
                    Assert.Equal(new[] { 4, 2, 60, 20 }, new[] { kept[0].RefersTo.Row, kept[0].RefersTo.Column, kept[0].Width, kept[0].Height });
                    Assert.Equal(new[] { true, false }, kept.Select(b => b.Value));
                    Assert.Equal(Color.Red.ToArgb(), kept[0].Color.ToArgb());
                }
            }
        }

        [Fact]
        public void ImportDataTable_AndFreezePanes()
        {
            var path = PathOf("w8.xlsx");
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Day", typeof(DateTime));
            table.Columns.Add("Count", typeof(int));
            table.Rows.Add("one", new DateTime(2024, 3, 5), 7);
            using (var book = new AsposeWorkbook())
            {
                var sheet = book.Worksheets[1];
                // E5 holds text before the import, and the saved file must show it empty.
                sheet.GetCell(5, 5).Value = "old";
                // Headers go to row 1 and the data row to row 2. The format string is applied to
                // the date column, which the saved file shows as 2024-03-05.
                sheet.Import(table, "yyyy-mm-dd");
                // The first argument counts frozen rows and the second frozen columns, so the
                // saved view splits after row 1 and at no column.
                sheet.FreezePanes(1, 0);
                var values = Area(sheet, 1, 1, 2, 3).GetValue();
                Assert.Equal(new object[] { "Name", "Day", "Count", "one", 7.0 }, new[] { values[1, 1], values[1, 2], values[1, 3], values[2, 1], values[2, 3] });
                book.Save(path);
            }
            using (var saved = new XLWorkbook(path))
            {
                var sheet = saved.Worksheet(1);
                Assert.Equal("2024-03-05", sheet.Cell("B2").GetFormattedString());
                Assert.True(sheet.Cell("E5").IsEmpty());
                Assert.Equal(1, sheet.SheetView.SplitRow);
                Assert.Equal(0, sheet.SheetView.SplitColumn);
            }
        }

        [Fact]
        public void Application_CultureScreenUpdatingAndLicence()
        {
            using (var book = new AsposeWorkbook())
            {
                book.Application.Culture = new CultureInfo("de-DE");
                book.Application.ScreenUpdating = false;
                Assert.Equal("de-DE", book.Application.Culture.Name);
                // A workbook created in this test reports that it is not licensed.
                Assert.False(book.IsLicensed());
            }
        }
    }
}
