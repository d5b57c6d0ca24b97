using System;
using System.Drawing;
using System.IO;
using Board.Reporting.Report;
using Board.Reporting.Word.Aspose;
using Xunit;

namespace Board.Reporting.Tests.Word
{
    public class WordComparisonTests : TempFolderTests
    {
        private string Report(string name, string text, bool bold)
        {
            var settings = new PaperReportSectionSettings { Header = new PaperReportHeader() };
            settings.Header.Right.Text = "@PageNumber";
            var document = new AsposeWordDocument(settings);
            document.Add(new ReportTextSource { Text = "Report", BreakAfter = true });
            document.Add(new ReportHtmlTextSource { Html = "<p>Total <b>" + text + "</b></p>", Font = new ReportFont { Bold = bold } });
            document.Add(new ReportImageSource { Stream = Png(8, 8, Color.SteelBlue) });
            var path = PathOf(name);
            document.Save(path);
            return path;
        }

        [Theory]
        [InlineData("Alpha", false, true, "")]
        [InlineData("Beta", false, false, "Deletion")]
        [InlineData("Alpha", true, false, "FormatChange")]
        public void Compare_GivesTheFirstRevisionType(string text, bool bold, bool same, string message)
        {
            var expected = Report("expected.docx", "Alpha", false);
            var actual = Report("actual.docx", text, bold);

            Assert.Equal(same, AsposeWordComparison.Compare(expected, actual, out var error));
            Assert.Equal(message, error);
        }
    }
}
