using System;
using Board.Reporting.Excel;
using Board.Reporting.Word.Aspose;
using Xunit;

namespace Board.Reporting.Tests.Excel
{
    public class ConverterTests
    {
        [Fact]
        public void BaseConverter_ValueListedTwice_FirstMatchWins()
        {
            Assert.Equal(BorderWeight.Medium, AsposeWordConverters.BorderWeight.ToGeneric(global::Aspose.Words.LineStyle.Double));
        }

        [Fact]
        public void ToEnum_NegativeWidth_Throws()
        {
            Assert.Throws<ArgumentException>(() => (-1.0).ToEnum());
        }
    }
}
