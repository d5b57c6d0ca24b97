using System;
using Board.Reporting.Excel;
using Xunit;

namespace Board.Reporting.Tests.Excel
{
    public class ConverterTests
    {
        [Fact]
        public void BaseConverter_MapsBothWays_FirstMatchWins()
        {
            var converter = new BaseConverter<BorderWeight, DayOfWeek>
            {
                { BorderWeight.Thin, DayOfWeek.Monday },
                { BorderWeight.Medium, DayOfWeek.Tuesday },
                { BorderWeight.Thick, DayOfWeek.Tuesday }
            };

            Assert.Equal(DayOfWeek.Tuesday, converter.ToSpecific(BorderWeight.Medium));
            Assert.Equal(BorderWeight.Medium, converter.ToGeneric(DayOfWeek.Tuesday));
        }

        [Fact]
        public void BaseConverter_UnmappedValue_FallsBackToDefaultPair()
        {
            var converter = new BaseConverter<BorderWeight, DayOfWeek>(BorderWeight.Thin)
            {
                { BorderWeight.Thin, DayOfWeek.Monday },
                { BorderWeight.Medium, DayOfWeek.Tuesday }
            };

            Assert.Equal(DayOfWeek.Monday, converter.ToSpecific(BorderWeight.Thick));
            Assert.Equal(BorderWeight.Thin, converter.ToGeneric(DayOfWeek.Sunday));
        }

        [Fact]
        public void BaseConverter_NoMatch_Throws()
        {
            var withoutDefault = new BaseConverter<BorderWeight, DayOfWeek> { { BorderWeight.Thin, DayOfWeek.Monday } };
            var defaultNeverAdded = new BaseConverter<BorderWeight, DayOfWeek>(BorderWeight.None) { { BorderWeight.Thin, DayOfWeek.Monday } };

            Assert.Throws<ArgumentOutOfRangeException>(() => withoutDefault.ToSpecific(BorderWeight.Thick));
            Assert.Throws<ArgumentOutOfRangeException>(() => defaultNeverAdded.ToGeneric(DayOfWeek.Friday));
        }

        [Theory]
        [InlineData(0, BorderWeight.None)]
        [InlineData(1, BorderWeight.Thin)]
        [InlineData(1.5, BorderWeight.Medium)]
        [InlineData(2, BorderWeight.Medium)]
        [InlineData(2.5, BorderWeight.Thick)]
        public void ToEnum_MapsWidthBands(double width, BorderWeight expected)
        {
            Assert.Equal(expected, width.ToEnum());
        }

        [Fact]
        public void ToEnum_NegativeWidth_Throws()
        {
            Assert.Throws<ArgumentException>(() => (-1.0).ToEnum());
        }
    }
}
