using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Board.Reporting.Excel;
using Board.Reporting.Excel.Interop;
using ClosedXML.Excel;
using Xunit;

namespace Board.Reporting.Tests.Excel.Interop
{
    // The rules the interop jobs rest on: converter tables and defaults, mixed widths and heights,
    // conditions by type, formulas read in a comma culture.
    public class InteropRuleTests : TempFolderTests
    {
        private static InteropWorkbook NewWorkbook()
        {
            return InteropWorkbook.Create(new Microsoft.Office.Interop.Excel.Application());
        }

        private IWorkbook Load(Action<IXLWorksheet> build)
        {
            using (var source = new XLWorkbook())
            {
                build(source.AddWorksheet("Sheet1"));
                source.SaveAs(PathOf("source.xlsx"));
            }
            return NewWorkbook().Load(PathOf("source.xlsx"));
        }

        private static void AssertBothWays<TGeneric, TSpecific>(BaseConverter<TGeneric, TSpecific> converter)
            where TGeneric : struct, IConvertible
            where TSpecific : struct, IConvertible
        {
            foreach (TGeneric generic in Enum.GetValues(typeof(TGeneric)))
            {
                Assert.Equal(generic, converter.ToGeneric(converter.ToSpecific(generic)));
            }
        }

        [Fact]
        public void Converters_MapEveryGenericValueBothWays()
        {
            AssertBothWays(InteropConverters.IconSet);
            AssertBothWays(InteropConverters.FormatConditionOperator);
            AssertBothWays(InteropConverters.HorizontalAlignment);
            AssertBothWays(InteropConverters.VerticalAlignment);
            AssertBothWays(InteropConverters.BorderIndex);
            AssertBothWays(InteropConverters.BorderStyle);
            AssertBothWays(InteropConverters.ConditionValueType);
        }

        [Fact]
        public void UnmappedExcelValues_FallBackToNoneOrThrow()
        {
            var sheet = Load(s =>
            {
                s.Cell(1, 1).Style.Border.LeftBorder = XLBorderStyleValues.Dashed;
                s.Cell(1, 2).Style.Border.LeftBorder = XLBorderStyleValues.Hair;
            }).Worksheets[1];
            var dashed = sheet.GetCell(1, 1).Borders[BorderIndex.Left];
            var hair = sheet.GetCell(1, 2).Borders[BorderIndex.Left];

            Assert.Equal(BorderStyle.None, dashed.LineStyle);
            Assert.Equal(BorderWeight.Thin, dashed.Weight);
            Assert.Equal(BorderStyle.Continuous, hair.LineStyle);
            Assert.Equal(BorderWeight.None, hair.Weight);
            Assert.Throws<ArgumentOutOfRangeException>(() => hair.Weight = BorderWeight.None);
            Assert.Throws<ArgumentOutOfRangeException>(() => sheet.GetCell(2, 1).HorizontalAlignment);
        }

        [Fact]
        public void MixedWidthsAndHeights_ReadZero()
        {
            var sheet = NewWorkbook().Worksheets[1];
            var range = sheet.Range[sheet.GetCell(1, 1), sheet.GetCell(2, 2)];
            range.Width = 12;
            range.Height = 20;
            Assert.Equal(new[] { 12, 20 }, new[] { range.Width, range.Height });

            sheet.GetCell(1, 2).Width = 30;
            sheet.GetCell(2, 1).Height = 40;
            Assert.Equal(new[] { 0, 0 }, new[] { range.Width, range.Height });
            Assert.Equal(new[] { 12, 20 }, new[] { sheet.GetCell(1, 1).Width, sheet.GetCell(1, 1).Height });
        }

        [Fact]
        public void Conditions_EnumerateByType_OtherTypesThrow()
        {
            var sheet = Load(s =>
            {
                s.Range("A1:A2").AddConditionalFormat().WhenIsTrue("A1>1").Font.Bold = true;
                s.Range("B1:B2").AddConditionalFormat().DataBar(XLColor.Red, false).LowestValue().HighestValue();
            }).Worksheets[1];

            Assert.IsAssignableFrom<IDatabarFormatCondition>(sheet.GetCell(1, 2).FormatConditions.Single());
            Assert.Throws<ArgumentOutOfRangeException>(() => sheet.GetCell(1, 1).FormatConditions.ToList());
        }

        [Fact]
        public void CellValueFormula_NumbersReadInvariantly_InACommaCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                var conditions = NewWorkbook().Worksheets[1].GetCell(1, 1).FormatConditions;

                Assert.Equal("1.5", conditions.AddCellValue(FormatConditionOperator.Equal, 1.5).Formula);
                Assert.Equal("=B1", conditions.AddCellValue(FormatConditionOperator.Less, "=B1").Formula);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
