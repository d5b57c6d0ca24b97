/*
 * Checks the .docx that AsposeWordDocument writes by reopening it with the Open XML SDK. Sources
 * are added in order, and the saved body is inspected for sections, page setup, header and footer
 * content, run formatting, images and title-page text boxes. Saved clones the body so it stays
 * usable after its stream and package are disposed. One test calls Set on an Aspose font directly
 * to check how a ReportFont maps onto it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Aspose.Words;
using Board.Reporting.Report;
using Board.Reporting.Word.Aspose;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using Font = Aspose.Words.Font;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Board.Reporting.Tests.Word
{
    public class WordDocumentTests : TempFolderTests
    {
        private static W.Body Body(WordprocessingDocument package) => package.MainDocumentPart.Document.Body;

        /// <summary>
        /// Concatenates only runs directly under the paragraph; runs nested in other children, such
        /// as hyperlinks or fields, are skipped.
        /// </summary>
        private static string Text(W.Paragraph paragraph) => string.Concat(paragraph.Elements<W.Run>().Select(r => r.InnerText));

        [Fact]
        public void Report_SavesSectionsTextHtmlImageAndTitlePage()
        {
            var settings = new PaperReportSectionSettings
            {
                PageSize = ReportPageSize.A4, Landscape = true, Margin = new ReportMargin { Left = 1, Top = 2, Right = 1, Bottom = 2 },
                Header = new PaperReportHeader { Top = 1.5 }, Footer = new PaperReportFooter { Bottom = 1 }
            };
            settings.Header.Left.Text = "Board";
            settings.Header.Center.Background = Color.Yellow;
            settings.Footer.Right.Text = "@PageNumber";
            var document = new AsposeWordDocument(settings);
            document.Add(new ReportTextSource { Text = "Hello", Font = new ReportFont { Family = "Liberation Serif", Size = 14, Bold = true } });
            document.Add(new ReportHtmlTextSource { Html = "<p>One <b>bold</b><br/>two</p><p><i>three</i></p>" });
            document.Add(new ReportImageSource { Stream = Png(40, 20, Color.SteelBlue) });
            document.Add(new ReportFullPageSource { Title = "Title", SubTitle = "Sub", Background = Color.Navy });
            document.Add(new ReportTextSource { Text = "After" });
            document.Add(new ReportImageSource { Stream = Png(8, 8, Color.Red) });
            var path = PathOf("report.docx");
            document.Save(path);
            // No licence is applied in the test, so IsLicensed is expected to be false while
            // saving still works.
            Assert.False(document.IsLicensed());

            using (var stream = document.Save())
            using (var package = WordprocessingDocument.Open(path, false))
            using (var copy = WordprocessingDocument.Open(stream, false))
            {
                // The file and stream saves must carry the same text and the same four drawings
                // each.
                Assert.Equal(Body(package).InnerText, Body(copy).InnerText);
                Assert.Equal(new[] { 4, 4 }, new[] { Body(package), Body(copy) }.Select(b => b.Descendants<W.Drawing>().Count()));
                var sections = Body(package).Descendants<W.SectionProperties>().ToList();
                // The full-page source splits the body into three sections: the content before it,
                // the full page itself, and the content after it.
                Assert.Equal(3, sections.Count);
                var size = sections[0].GetFirstChild<W.PageSize>();
                // A4 is 11906 by 16838 twips; landscape puts the longer side into Width.
                Assert.Equal(new uint[] { 16838, 11906 }, new[] { size.Width.Value, size.Height.Value });
                Assert.Equal(W.PageOrientationValues.Landscape, size.Orient.Value);
                var margin = sections[0].GetFirstChild<W.PageMargin>();
                // 1 cm ≈ 567 twips, so the 1.5 cm header distance gives 850 and the 2 cm top
                // margin gives 1134.
                Assert.Equal(new uint[] { 567, 850 }, new[] { margin.Left.Value, margin.Header.Value });
                Assert.Equal(1134, margin.Top.Value);
                var header = package.MainDocumentPart.HeaderParts.First().Header;
                Assert.Equal("Board", header.InnerText);
                Assert.Equal("FFFF00", header.Descendants<W.Shading>().Single().Fill.Value);
                // '@PageNumber' in the footer text becomes a PAGE field.
                Assert.Contains(package.MainDocumentPart.FooterParts.First().Footer.Descendants<W.SimpleField>(), f => f.Instruction.Value.Trim() == "PAGE");

                var paragraphs = Body(package).Elements<W.Paragraph>().ToList();
                var hello = paragraphs[0].Elements<W.Run>().Single();
                Assert.Equal("Hello", hello.InnerText);
                Assert.Equal("Liberation Serif", hello.RunProperties.RunFonts.Ascii.Value);
                // Font size is stored in half-points, so 14 pt appears as '28'.
                Assert.Equal("28", hello.RunProperties.FontSize.Val.Value);
                Assert.NotNull(hello.RunProperties.Bold);
                Assert.Equal("One boldtwo", Text(paragraphs[1]));
                Assert.NotNull(paragraphs[1].Elements<W.Run>().Single(r => r.InnerText == "bold").RunProperties.Bold);
                // The HTML <br/> becomes one break inside the first paragraph, not a new
                // paragraph.
                Assert.Single(paragraphs[1].Descendants<W.Break>());
                Assert.Equal("three", Text(paragraphs[2]));
                Assert.NotNull(paragraphs[2].Elements<W.Run>().Single().RunProperties.Italic);
                var image = paragraphs[3].Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Inline>().Single();
                // 40 px × 9525 EMU per pixel = 381000 EMU, so the image keeps its pixel width.
                Assert.Equal(381000, image.Extent.Cx.Value);
                Assert.Equal(W.JustificationValues.Center, paragraphs[3].ParagraphProperties.Justification.Val.Value);
                Assert.Equal(2, package.MainDocumentPart.ImageParts.Count());
                var boxes = Body(package).Descendants<W.TextBoxContent>().ToList();
                // The full-page source writes two text boxes: the first is empty, and the second
                // holds the title followed by the subtitle.
                Assert.Equal(new[] { string.Empty, "TitleSub" }, boxes.Select(b => b.InnerText));
                // The red image added after 'After' takes the last paragraph, which leaves 'After'
                // second to last.
                Assert.Equal("After", Text(paragraphs[paragraphs.Count - 2]));
            }
        }

        private static W.Body Saved(AsposeWordDocument document)
        {
            // Cloning lets the body outlive the package and stream disposed when the using blocks
            // end.
            using (var stream = document.Save())
            using (var package = WordprocessingDocument.Open(stream, false))
                return (W.Body) Body(package).CloneNode(true);
        }

        [Fact]
        public void Breaks_WaitForTheNextSourceAndNeverTrail()
        {
            var document = new AsposeWordDocument();
            // A break before the first source has nothing to separate and is not written.
            document.Add(new ReportTextSource { Text = "A", BreakBefore = true });
            document.Add(new ReportTextSource { Text = "B", BreakAfter = true });
            document.Add(new ReportTextSource { Text = "C" });
            document.Add(new ReportTextSource { Text = "D", BreakAfter = true });

            var body = Saved(document);
            var paragraphs = body.Elements<W.Paragraph>().ToList();
            Assert.Equal(new[] { "A", "B", "C", "D" }, paragraphs.Select(Text));
            // B's BreakAfter waits for C and then appears as a page break in C's paragraph; D's
            // BreakAfter has no following source, so no break is written.
            Assert.Equal(W.BreakValues.Page, paragraphs[2].Descendants<W.Break>().Single().Type.Value);
            Assert.Single(body.Descendants<W.Break>());
            // Text sources and page breaks add no sections of their own.
            Assert.Single(body.Descendants<W.SectionProperties>());
        }

        [Fact]
        public void FullPageSource_GetsSectionsOfItsOwn()
        {
            var settings = new PaperReportSectionSettings { Margin = new ReportMargin { Left = 2, Top = 2, Right = 2, Bottom = 2 } };
            var document = new AsposeWordDocument(settings);
            document.Add(new ReportTextSource { Text = "A" });
            document.Add(new ReportFullPageSource { Title = "Title", Background = Color.Navy });
            document.Add(new ReportTextSource { Text = "B" });

            var body = Saved(document);
            // Full-page content is set apart by sections rather than page breaks: top margins read
            // 2 cm (1134 twips), then 0 for the full page, then 2 cm again.
            Assert.Empty(body.Descendants<W.Break>());
            var margins = body.Descendants<W.SectionProperties>().Select(s => s.GetFirstChild<W.PageMargin>().Top.Value);
            Assert.Equal(new[] { 1134, 0, 1134 }, margins);
        }

        [Fact]
        public void HeaderText_TurnsPlaceholdersIntoFieldsInAnyCasing()
        {
            var settings = new PaperReportSectionSettings { Header = new PaperReportHeader() };
            // Placeholders match in any casing, so '@pagenumber' becomes PAGE and
            // '@TOTALPAGENUMBER' becomes NUMPAGES.
            settings.Header.Left.Text = "p. @pagenumber of @TOTALPAGENUMBER pages";
            var document = new AsposeWordDocument(settings);
            using (var stream = document.Save())
            using (var package = WordprocessingDocument.Open(stream, false))
            {
                var paragraph = package.MainDocumentPart.HeaderParts.Single().Header.Descendants<W.TableCell>().First().Elements<W.Paragraph>().Single();
                // Shows fields as {INSTRUCTION} and runs as their text, ignoring other children,
                // so both the text and the position of each field are checked.
                var shown = string.Concat(paragraph.ChildElements.Select(e => e is W.SimpleField field ? "{" + field.Instruction.Value.Trim() + "}" : e is W.Run ? e.InnerText : ""));
                Assert.Equal("p. {PAGE} of {NUMPAGES} pages", shown);
            }
        }

        [Fact]
        public void FontSet_FallsBackToBlackRegularArial12()
        {
            var font = new Font { Name = "Liberation Mono", Size = 30, Bold = true, Italic = true, Underline = Underline.Single };
            // With null, every property, including ones ReportFont does not name, resets to black
            // regular Arial 12 with no underline.
            font.Set(null);
            Assert.Equal(("Arial", 12.0, Color.Black, false, false, Underline.None), (font.Name, font.Size, font.Color, font.Bold, font.Italic, font.Underline));

            font.Set(new ReportFont { Bold = true });
            Assert.Equal(("Arial", 12.0, true), (font.Name, font.Size, font.Bold));

            font.Set(new ReportFont { Family = "Liberation Mono", Size = 9, Italic = true, Underline = true, Foreground = Color.Red });
            // Bold returns to false although the previous call set it, so each call applies the
            // whole ReportFont rather than merging it into the current state.
            Assert.Equal(("Liberation Mono", 9.0, Color.Red, false, true, Underline.Single), (font.Name, font.Size, font.Color, font.Bold, font.Italic, font.Underline));
        }
    }
}
