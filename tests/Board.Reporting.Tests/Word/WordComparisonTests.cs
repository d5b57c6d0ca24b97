/*
 * Compares pairs of Word reports with AsposeWordComparison and checks the first revision type it
 * reports. Report builds the same five-part document through AsposeWordDocument each time. Only
 * the bold text, its bold flag, the footer text and the full-page title vary.
 */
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
        private string Report(string name, string text, bool bold, string footer, string title)
        {
            var settings = new PaperReportSectionSettings { Header = new PaperReportHeader(), Footer = new PaperReportFooter() };
            settings.Header.Right.Text = "@PageNumber";
            settings.Footer.Left.Text = footer;
            var document = new AsposeWordDocument(settings);
            document.Add(new ReportTextSource { Text = "Report", BreakAfter = true });
            document.Add(new ReportHtmlTextSource { Html = "<p>Total <b>" + text + "</b></p>", Font = new ReportFont { Bold = bold } });
            document.Add(new ReportImageSource { Stream = Png(8, 8, Color.SteelBlue) });
            document.Add(new ReportFullPageSource { Title = title, Background = Color.Navy });
            var path = PathOf(name);
            document.Save(path);
            return path;
        }

        [Theory]
        [InlineData("Alpha", false, "Footer", "Cover", true, "")]
        [InlineData("Beta", false, "Footer", "Cover", false, "Deletion")]
        [InlineData("Alpha", true, "Footer", "Cover", false, "FormatChange")]
        [InlineData("Alpha", false, "Seite", "Cover", false, "Deletion")]
        [InlineData("Alpha", false, "Footer", "Other cover", false, "Deletion")]
        public void Compare_GivesTheFirstRevisionType(string text, bool bold, string footer, string title, bool same, string message)
        {
            var expected = Report("expected.docx", "Alpha", false, "Footer", "Cover");
            var actual = Report("actual.docx", text, bold, footer, title);

            // Equal reports give an empty message. Changing the text, the footer or the full-page
            // title reports 'Deletion', and a bold flag reports 'FormatChange', so footer and
            // full-page content take part too.
            Assert.Equal(same, AsposeWordComparison.Compare(expected, actual, out var error));
            Assert.Equal(message, error);
        }
    }
}
