using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using Board.Reporting.Excel;
using Board.Reporting.Excel.Interop;
using ClosedXML.Excel;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Interop.Excel;
using Xunit;
using HorizontalAlignment = Board.Reporting.Excel.HorizontalAlignment;
using IconSet = Board.Reporting.Excel.IconSet;
using VerticalAlignment = Board.Reporting.Excel.VerticalAlignment;

namespace Board.Reporting.Tests.Excel.Interop
{
    // One test a job, each through InteropWorkbook over the Excel stand-in handed in.
    public class InteropWorkbookTests : TempFolderTests
    {
        [Fact]
        public void Sheets_SaveAndLoad()
        {
            var workbook = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application());
            var sheets = workbook.Worksheets;
            sheets.Add("Data");
            sheets.AddOrUpdate(4, "Fourth");
            sheets.AddOrUpdate(1, "Summary");

            Assert.Equal(new[] { "Summary", "Data", "Sheet3", "Fourth" }, sheets.Select(s => s.Name));
            Assert.Equal("Data", sheets["Data"].Name);
            Assert.Equal("Fourth", sheets[4].Name);
            Assert.Throws<ArgumentOutOfRangeException>(() => sheets[5]);
            Assert.Throws<ArgumentOutOfRangeException>(() => sheets[0]);

            sheets["Sheet3"].Delete();
            sheets[2].GetCell(1, 1).Value = "kept";
            Assert.Equal(3, sheets.Count);
            workbook.Save(PathOf("first.xlsx"));
            workbook.Save(PathOf("sheets.xlsx"));

            using (var saved = new XLWorkbook(PathOf("sheets.xlsx")))
            {
                Assert.Equal(new[] { "Summary", "Data", "Fourth" }, saved.Worksheets.OrderBy(s => s.Position).Select(s => s.Name));
            }
            var loaded = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application()).Load(PathOf("sheets.xlsx"));
            Assert.Equal(3, loaded.Worksheets.Count);
            Assert.Equal("kept", loaded.Worksheets["Data"].GetCell(1, 1).GetValue()[1, 1]);
            loaded.Save(PathOf("first.xlsx"));
            loaded.Save(PathOf("second.xlsx"));
            using (var saved = new XLWorkbook(PathOf("second.xlsx")))
            {
                Assert.Equal("kept", saved.Worksheet("Data").Cell(1, 1).GetString());
            }
        }

        [Fact]
        public void ValuesAndRanges()
        {
            var sheet = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application()).Worksheets[1];
            var block = sheet.Range[sheet.GetCell(2, 2), sheet.GetCell(3, 4)];
            block.Value = new object[,] { { 1, 2 }, { "a", "=B2+C2" } };

            var values = block.GetValue();
            Assert.Equal(new[] { 1, 1 }, new[] { values.GetLowerBound(0), values.GetLowerBound(1) });
            Assert.Equal(2.0, values[1, 2]);
            Assert.Equal(3.0, values[2, 2]);
            Assert.Equal(-2146826246, values[1, 3]);
            Assert.Equal(new[] { 2, 2, 2, 3, 6 }, new[] { block.Row, block.Column, block.Rows.Count, block.Columns.Count, block.Count });

            var cell = block.GetCell(2, 1);
            Assert.Equal(new[] { 3, 2 }, new[] { cell.Row, cell.Column });
            var one = cell.GetValue();
            Assert.Equal(new[] { 1, 1, 1 }, new[] { one.Length, one.GetLowerBound(0), one.GetLowerBound(1) });
            Assert.Equal("a", one[1, 1]);

            cell.Value = null;
            Assert.Null(cell.GetValue()[1, 1]);
        }

        [Fact]
        public void Formatting()
        {
            var workbook = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application());
            var sheet = workbook.Worksheets[1];
            var cell = sheet.GetCell(1, 1);
            cell.Value = "a long title that needs room";
            cell.Font.Name = "Liberation Serif";
            cell.Font.Size = 14;
            cell.Font.Bold = true;
            cell.Font.Color = Color.Red;
            cell.Interior.Color = Color.Yellow;
            cell.Borders.LineStyle = BorderStyle.Continuous;
            cell.Borders.Weight = BorderWeight.Medium;
            cell.Borders[BorderIndex.Left].WeightDouble = 2.5;
            cell.Borders[BorderIndex.Left].Color = Color.Blue;
            cell.HorizontalAlignment = HorizontalAlignment.Center;
            cell.VerticalAlignment = VerticalAlignment.Top;
            cell.WrapText = true;
            cell.Locked = false;
            cell.NumberFormat = "0.00";
            sheet.GetCell(1, 2).Width = 20;
            cell.Height = 30;
            cell.Autofit();
            sheet.GetCell(2, 1).Value = "merged";
            sheet.Range[sheet.GetCell(2, 1), sheet.GetCell(2, 3)].Merge();
            sheet.Range[sheet.GetCell(3, 1), sheet.GetCell(4, 1)].HideRows();
            sheet.GetCell(5, 1).Font.Italic = true;
            sheet.GetCell(5, 1).ClearFormats();
            sheet.GetCell(6, 1).Value = 1;
            sheet.GetCell(6, 1).Clear();

            Assert.Equal(Color.Red.ToArgb(), cell.Font.Color.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), cell.Interior.Color.ToArgb());
            Assert.Equal(BorderWeight.Thick, cell.Borders[BorderIndex.Left].Weight);
            Assert.Equal(BorderWeight.Medium, cell.Borders[BorderIndex.Top].Weight);
            Assert.Equal(BorderWeight.None, cell.Borders.Weight);
            Assert.Equal(Color.Empty, cell.Borders.Color);
            Assert.Equal(HorizontalAlignment.Center, cell.HorizontalAlignment);
            Assert.Equal(VerticalAlignment.Top, cell.VerticalAlignment);
            Assert.True(cell.WrapText);
            Assert.False(cell.Locked);
            Assert.Equal("0.00", cell.NumberFormat);
            Assert.Equal(new[] { 20, 30 }, new[] { sheet.GetCell(1, 2).Width, cell.Height });
            workbook.Save(PathOf("format.xlsx"));

            using (var saved = new XLWorkbook(PathOf("format.xlsx")))
            {
                var ws = saved.Worksheet(1);
                var style = ws.Cell(1, 1).Style;
                Assert.Equal(new object[] { "Liberation Serif", 14.0, true }, new object[] { style.Font.FontName, style.Font.FontSize, style.Font.Bold });
                Assert.Equal(new[] { XLBorderStyleValues.Thick, XLBorderStyleValues.Medium }, new[] { style.Border.LeftBorder, style.Border.BottomBorder });
                Assert.Equal(XLAlignmentHorizontalValues.Center, style.Alignment.Horizontal);
                Assert.Equal("0.00", style.NumberFormat.Format);
                Assert.True(ws.Column(1).Width > 9);
                Assert.Equal(new[] { 20.0, 30.0 }, new[] { ws.Column(2).Width, ws.Row(1).Height });
                Assert.Equal("A2:C2", ws.MergedRanges.Single().RangeAddress.ToString());
                Assert.Equal(new[] { false, true, true, false }, Enumerable.Range(2, 4).Select(r => ws.Row(r).IsHidden));
                Assert.False(ws.Cell(5, 1).Style.Font.Italic);
                Assert.True(ws.Cell(6, 1).IsEmpty());
            }
        }

        [Fact]
        public void ConditionalFormatsAndValidation()
        {
            using (var source = new XLWorkbook())
            {
                source.AddWorksheet("Sheet1").Range("A1:A3").CreateDataValidation().WholeNumber.Between(1, 5);
                source.SaveAs(PathOf("validation.xlsx"));
            }
            var workbook = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application()).Load(PathOf("validation.xlsx"));
            var sheet = workbook.Worksheets[1];
            var range = sheet.Range[sheet.GetCell(1, 1), sheet.GetCell(3, 1)];
            var cellValue = range.FormatConditions.AddCellValue(FormatConditionOperator.Greater, 1.5);
            cellValue.Font.Bold = true;
            cellValue.Interior.Color = Color.Red;
            range.FormatConditions.AddDatabar().Color = Color.Green;
            var scale = range.FormatConditions.AddColorScale();
            scale.ColorScaleCriteria[1].Type = ConditionValueType.ValueNumber;
            scale.ColorScaleCriteria[1].Value = 1;
            scale.ColorScaleCriteria[2].Color = Color.Blue;
            var icons = range.FormatConditions.AddIconSet();
            icons.IconSet = IconSet.Arrows5;
            icons.ShowIconOnly = true;
            icons.IconCriteria[2].Operator = FormatConditionOperator.Greater;
            icons.IconCriteria[2].Type = ConditionValueType.ValueNumber;
            icons.IconCriteria[2].Value = 4;
            icons.SetFirstPriority();
            range.Validation.Delete();

            Assert.Equal(FormatConditionOperator.Greater, cellValue.Operator);
            Assert.True(cellValue.Font.Bold);
            Assert.Equal(Color.Blue.ToArgb(), scale.ColorScaleCriteria[2].Color.ToArgb());
            Assert.Equal(new[] { IconSet.Arrows5 }, new[] { icons.IconSet });
            Assert.True(icons.HasFirstPriority());
            Assert.False(cellValue.HasFirstPriority());
            var conditions = range.FormatConditions.ToList();
            Assert.IsAssignableFrom<IIconSetCondition>(conditions[0]);
            Assert.IsAssignableFrom<ICellValueCondition>(conditions[1]);
            Assert.IsAssignableFrom<IDatabarFormatCondition>(conditions[2]);
            Assert.IsAssignableFrom<IColorScaleCondition>(conditions[3]);
            Assert.Equal(3, conditions[3].ReferTo.Rows.Count);
            workbook.Save(PathOf("conditions.xlsx"));

            using (var saved = new XLWorkbook(PathOf("conditions.xlsx")))
            {
                var ws = saved.Worksheet(1);
                var iconSet = ws.ConditionalFormats.Single(c => c.ConditionalFormatType == XLConditionalFormatType.IconSet);
                Assert.Equal(new object[] { XLIconSetStyle.FiveArrows, true, 5 }, new object[] { iconSet.IconSetStyle, iconSet.ShowIconOnly, iconSet.Values.Count });
                Assert.Equal(new object[] { XLCFIconSetOperator.GreaterThan, "4", XLCFContentType.Number },
                    new object[] { iconSet.IconSetOperators[2], iconSet.Values[2].Value, iconSet.ContentTypes[2] });
                Assert.Equal(4, ws.ConditionalFormats.Count());
            }
            using (var saved = SpreadsheetDocument.Open(PathOf("conditions.xlsx"), false))
            {
                Assert.Empty(saved.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.DataValidation>());
            }
            range.FormatConditions.Delete();
            Assert.Empty(range.FormatConditions);
        }

        [Fact]
        public void NamesAndProperties()
        {
            var workbook = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application());
            var sheet = workbook.Worksheets.Add("My Data");
            var name = workbook.Names.Add("Block", sheet.Range[sheet.GetCell(3, 2), sheet.GetCell(6, 4)]);
            workbook.Names.Add("Gone", sheet.GetCell(1, 1)).Delete();
            var text = new string('1', 255) + "0042";
            workbook.CustomDocumentProperties.Set("Notes", "short", v => v);
            workbook.CustomDocumentProperties.Set("Notes", text, v => v);
            sheet.CustomProperties.Set("Count", 5, v => v.ToString());
            sheet.CustomProperties.Set("Gone", 1, v => v.ToString());
            sheet.CustomProperties.Delete("Gone");

            Assert.Equal(1, workbook.Names.Count);
            Assert.Equal("Block", workbook.Names.Single().Name);
            Assert.Equal("='My Data'!$B$3:$D$6", name.Value);
            Assert.Equal(new[] { 3, 2, 12 }, new[] { name.RefersToRange.Row, name.RefersToRange.Column, name.RefersToRange.Count });
            Assert.Equal(5, sheet.CustomProperties.Get<int>("Count", s => int.Parse(s)));
            Assert.True(sheet.CustomProperties.Contains("Count"));
            Assert.False(sheet.CustomProperties.Contains("Gone"));
            workbook.Save(PathOf("names.xlsx"));

            using (var saved = new XLWorkbook(PathOf("names.xlsx")))
            {
                Assert.Equal(new[] { "Notes-1", "Notes-2" }, saved.CustomProperties.Select(p => p.Name));
                Assert.Equal("'My Data'!$B$3:$D$6", saved.DefinedNames.Single().RefersTo);
            }
            var loaded = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application()).Load(PathOf("names.xlsx"));
            Assert.True(loaded.CustomDocumentProperties.Contains("Notes"));
            Assert.Equal(text, loaded.CustomDocumentProperties.Get<string>("Notes", s => s));
            loaded.CustomDocumentProperties.Set("Notes", "z" + text, v => v);
            loaded.Save(PathOf("names.xlsx"));
            loaded = InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application()).Load(PathOf("names.xlsx"));
            Assert.Equal("z" + text, loaded.CustomDocumentProperties.Get<string>("Notes", s => s));
            Assert.Equal(5, loaded.Worksheets["My Data"].CustomProperties.Get<int>("Count", s => int.Parse(s)));
            loaded.CustomDocumentProperties.Delete("Notes");
            Assert.False(loaded.CustomDocumentProperties.Contains("Notes"));
            loaded.Names.Single().Delete();
            Assert.Equal(0, loaded.Names.Count);
        }

        [Fact]
        public void FreezePanesApplicationAndWrap()
        {
            var excel = new Microsoft.Office.Interop.Excel.Application();
            var workbook = InteropWorkbook.Create(excel);
            workbook.Worksheets.Add("Active");
            workbook.Worksheets[1].FreezePanes(2, 1);
            workbook.Application.ScreenUpdating = false;
            Assert.False(excel.ScreenUpdating);

            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                workbook.Application.Culture = new CultureInfo("de-DE");
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            var worksheet = (Worksheet)excel.Worksheets[1];
            Microsoft.Office.Interop.Excel.Range cell = worksheet.Cells[2, 3];
            cell.Wrap().Value = 7;
            Assert.Equal(7.0, worksheet.Wrap().GetCell(2, 3).GetValue()[1, 1]);
            workbook.Save(PathOf("frozen.xlsx"));

            using (var saved = new XLWorkbook(PathOf("frozen.xlsx")))
            {
                var view = saved.Worksheet(1).SheetView;
                Assert.Equal(new[] { 2, 1 }, new[] { view.SplitRow, view.SplitColumn });
                Assert.Equal(0, saved.Worksheet("Active").SheetView.SplitRow);
            }
        }
    }
}
