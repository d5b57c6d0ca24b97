/*
 * Builds PowerPoint decks through AsposePowerPointDocument and checks the saved .pptx by reading
 * it back with the Open XML SDK, not through the library that wrote it. Each test adds image, text
 * or full-page sources and saves to a file in the per-test temp folder, or to a stream. It then
 * inspects slide layouts, named placeholder shapes, pictures, notes and colours. The private
 * helpers at the bottom find slides in presentation order and look up shapes by name. They also
 * flatten a text body into paragraph texts joined by '|', so an empty paragraph still shows as an
 * empty field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Board.Reporting.PowerPoint;
using Board.Reporting.PowerPoint.Aspose;
using Board.Reporting.Report;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Board.Reporting.Tests.PowerPoint
{
    public class AsposePowerPointTests : TempFolderTests
    {
        [Fact]
        public void Deck_SavesImageTextAndSectionSlidesToFileAndStream()
        {
            var document = new AsposePowerPointDocument();
            // The annotation is HTML with two paragraphs and is expected in the slide's notes, not
            // on the slide itself.
            document.Add(Image(100, 50, Color.Green, annotation: "<p>First</p><p>Second</p>"));
            document.Add(new PowerPointTextSource { Name = "Agenda", Content = "One\r\nTwo" });
            document.Add(new ReportFullPageSource
            {
                Background = Color.Navy, Title = "Q1", TitleFont = new ReportFont { Foreground = Color.Red },
                SubTitle = "Board", SubTitleFont = new ReportFont { Foreground = Color.Yellow }
            });
            // The slide size is set after the sources are added, yet the size checked below shows
            // it still takes effect when saving.
            document.SlideSize = PowerPointSlideSize.WideScreen;
            var path = PathOf("deck.pptx");
            document.Save(path);
            // No licence is applied in the test, so IsLicensed is expected to report false while
            // saving still succeeds.
            Assert.False(document.IsLicensed());

            // The stream overload is checked only for its slide count; the detailed checks run
            // against the file saved above.
            using (var stream = document.Save())
            using (var fromStream = PresentationDocument.Open(stream, false))
            using (var deck = PresentationDocument.Open(path, false))
            {
                Assert.Equal(3, Slides(fromStream).Count);
                var size = deck.PresentationPart.Presentation.SlideSize;
                // At 914400 EMU per inch, 9144000 by 5143500 EMU is 10 by 5.625 inches, a 16:9
                // slide.
                Assert.Equal(new[] { 9144000, 5143500 }, new[] { size.Cx.Value, size.Cy.Value });
                var slides = Slides(deck);
                Assert.Equal(3, slides.Count);

                Assert.Equal("TitleAndContent", Layout(slides[0]));
                Assert.Equal("Chart", Text(slides[0], "Title 1"));
                // The picture replaces the content placeholder shape and takes over its name, so
                // no plain shape of that name remains.
                Assert.Null(Shape(slides[0], "Content Placeholder 2"));
                var picture = slides[0].Slide.CommonSlideData.ShapeTree.Elements<P.Picture>().Single();
                Assert.Equal("Content Placeholder 2", picture.NonVisualPictureProperties.NonVisualDrawingProperties.Name.Value);
                var image = slides[0].GetPartById(picture.BlipFill.Blip.Embed.Value);
                using (var bitmap = new Bitmap(image.GetStream()))
                {
                    // Pixel (50, 25) is the centre of the 100 by 50 image, so this checks that the
                    // embedded bitmap is the one drawn by Png.
                    Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(50, 25).ToArgb());
                }
                // Two HTML paragraphs give 'First|Second|': the trailing separator means a third,
                // empty notes paragraph follows them.
                Assert.Equal("First|Second|", Notes(slides[0]));

                Assert.Equal("Agenda", Text(slides[1], "Title 1"));
                Assert.Equal("One|Two", Text(slides[1], "Content Placeholder 2"));
                // A text slide without an annotation gets no notes part at all, which Notes
                // reports as null.
                Assert.Null(Notes(slides[1]));

                Assert.Equal("SectionHeader", Layout(slides[2]));
                // 000080 is Color.Navy as hex RGB, set on the slide background rather than on a
                // shape.
                Assert.Equal("000080", slides[2].Slide.CommonSlideData.Background.BackgroundProperties.GetFirstChild<D.SolidFill>().RgbColorModelHex.Val.Value);
                Assert.Equal("Q1", Text(slides[2], "Title 1"));
                // The title colour is expected on the single run's properties; FF0000 is
                // Color.Red.
                Assert.Equal("FF0000", Shape(slides[2], "Title 1").Descendants<D.Run>().Single().RunProperties.GetFirstChild<D.SolidFill>().RgbColorModelHex.Val.Value);
                Assert.Equal("Board", Text(slides[2], "Text Placeholder 2"));
                Assert.Equal("FFFF00", Shape(slides[2], "Text Placeholder 2").Descendants<D.Run>().Single().RunProperties.GetFirstChild<D.SolidFill>().RgbColorModelHex.Val.Value);
            }
        }

        [Fact]
        public void Compare_NamesTheFirstDifference()
        {
            // deck and copy come from identical sources, so they must compare equal; each of the
            // other decks changes one thing.
            var deck = Save("deck", Image(40, 30, Color.Red), new PowerPointTextSource { Name = "Text", Content = "A" }, Image(40, 30, Color.Blue, annotation: "<p>Note</p>"));
            var copy = Save("copy", Image(40, 30, Color.Red), new PowerPointTextSource { Name = "Text", Content = "A" }, Image(40, 30, Color.Blue, annotation: "<p>Note</p>"));
            var shorter = Save("shorter", Image(40, 30, Color.Red));
            var otherText = Save("text", Image(40, 30, Color.Red), new PowerPointTextSource { Name = "Text", Content = "B" }, Image(40, 30, Color.Blue, annotation: "<p>Note</p>"));
            var otherNotes = Save("notes", Image(40, 30, Color.Red), new PowerPointTextSource { Name = "Text", Content = "A" }, Image(40, 30, Color.Blue, annotation: "<p>Other</p>"));
            string message;

            Assert.True(AsposePowerPointComparison.Compare(deck, copy, out message));
            Assert.Equal("", message);
            // A deck with fewer slides fails on the count before any slide is compared.
            Assert.False(AsposePowerPointComparison.Compare(deck, shorter, out message));
            Assert.Equal("different count", message);
            Assert.False(AsposePowerPointComparison.Compare(deck, otherText, out message));
            // Slide numbers in the message count from 1; slide 2 is the text slide, where 'B'
            // replaces 'A'.
            Assert.Equal("slide 2", message);
            Assert.False(AsposePowerPointComparison.Compare(deck, otherNotes, out message));
            // Only the notes differ on slide 3, so notes take part in the comparison.
            Assert.Equal("slide 3", message);
        }

        /// <summary>
        /// In the first case, &amp;nbsp; becomes a space and the paragraph holding only a
        /// non-breaking space is dropped. Bold tags are stripped, and an empty paragraph trails the
        /// others. An empty annotation yields no notes part.
        /// </summary>
        [Theory]
        [InlineData("<p>Line&nbsp;one</p>\r\n<p><span>&nbsp;</span></p><p><b>Two</b></p>", "Line one|Two|")]
        [InlineData("", null)]
        public void ImageSlide_AnnotationHtml_BecomesOneNotesParagraphPerLine(string annotation, string expected)
        {
            using (var deck = PresentationDocument.Open(Save("notes", Image(10, 10, Color.Red, annotation: annotation)), false))
            {
                Assert.Equal(expected, Notes(Slides(deck)[0]));
            }
        }

        /// <summary>
        /// The content box is 8229600 / 9525 = 864 px wide and 4525963 / 9525 ≈ 475.17 px high. An
        /// image of 100 by 50 fits and keeps scale 1. An image 1728 px wide gets 864 / 1728 = 0.5,
        /// and one 1000 px high gets 475.1667 / 1000 ≈ 0.4751667.
        /// </summary>
        [Theory]
        [InlineData(100, 50, 1)]
        [InlineData(1728, 100, 0.5)]
        [InlineData(100, 1000, 0.4751667)]
        public void ImageSlide_ImageIsShrunkToFitNeverEnlarged_AndCentredInContentPlaceholder(int width, int height, double scale)
        {
            // The content placeholder of the template's TitleAndContent layout, in EMU.
            const double left = 457200, top = 1600200, boxWidth = 8229600, boxHeight = 4525963, emuPerPixel = 9525;
            using (var deck = PresentationDocument.Open(Save("image", Image(width, height, Color.Red)), false))
            {
                var transform = Slides(deck)[0].Slide.CommonSlideData.ShapeTree.Elements<P.Picture>().Single().ShapeProperties.Transform2D;
                var frameWidth = scale * width * emuPerPixel;
                var frameHeight = scale * height * emuPerPixel;
                // A tolerance of 3 EMU allows for rounding. In the 1728 by 100 case the frame is
                // 8229600 by 476250 EMU, placed at x = 457200, y ≈ 1600200 + (4525963 − 476250) /
                // 2 ≈ 3625056.
                Assert.InRange(transform.Extents.Cx.Value, frameWidth - 3, frameWidth + 3);
                Assert.InRange(transform.Extents.Cy.Value, frameHeight - 3, frameHeight + 3);
                Assert.InRange(transform.Offset.X.Value, left + (boxWidth - frameWidth) / 2 - 3, left + (boxWidth - frameWidth) / 2 + 3);
                Assert.InRange(transform.Offset.Y.Value, top + (boxHeight - frameHeight) / 2 - 3, top + (boxHeight - frameHeight) / 2 + 3);
            }
        }

        /// <summary>
        /// A single trailing line break is dropped, but an empty line between lines stays as an
        /// empty paragraph, and a bare LF splits like CRLF.
        /// </summary>
        [Theory]
        [InlineData("One\r\nTwo\r\n", "One|Two")]
        [InlineData("One\n\nTwo", "One||Two")]
        public void TextSlide_OneParagraphPerLine_SingleTrailingNewlineDropped(string content, string expected)
        {
            using (var deck = PresentationDocument.Open(Save("text", new PowerPointTextSource { Name = "Text", Content = content }), false))
            {
                Assert.Equal(expected, Text(Slides(deck)[0], "Content Placeholder 2"));
            }
        }

        [Fact]
        public void UntitledSlides_UseContentLayoutWithoutTitle()
        {
            // An empty image name and a null text name both count as untitled.
            var path = Save("untitled", Image(10, 10, Color.Red, name: ""), new PowerPointTextSource { Name = null, Content = "Body" });
            using (var deck = PresentationDocument.Open(path, false))
            {
                foreach (var slide in Slides(deck))
                {
                    Assert.Equal("Content", Layout(slide));
                    // Untitled slides use the Content layout, which has no title shape at all
                    // rather than an empty one.
                    Assert.Null(Shape(slide, "Title 1"));
                }
                Assert.Equal("Body", Text(Slides(deck)[1], "Content Placeholder 2"));
            }
        }

        /// <summary>
        /// The name defaults to 'Chart', so image slides get a title unless a test passes an empty
        /// name. OriginWidth and OriginHeight are set to the drawn PNG's own size.
        /// </summary>
        private static PowerPointStreamSource Image(int width, int height, Color color, string name = "Chart", string annotation = null)
        {
            return new PowerPointStreamSource { Name = name, Annotation = annotation, OriginWidth = width, OriginHeight = height, Stream = Png(width, height, color) };
        }

        /// <summary>
        /// Writes to PathOf(name + ".pptx"), so decks saved within one test need distinct names or
        /// they overwrite each other.
        /// </summary>
        private string Save(string name, params IPowerPointSource[] sources)
        {
            var document = new AsposePowerPointDocument();
            foreach (var source in sources)
            {
                document.Add(source);
            }
            var path = PathOf(name + ".pptx");
            document.Save(path);
            return path;
        }

        private static List<SlidePart> Slides(PresentationDocument deck)
        {
            var part = deck.PresentationPart;
            // Follows SlideIdList, which holds presentation order, and resolves each relationship
            // id to its slide part.
            return part.Presentation.SlideIdList.Elements<P.SlideId>().Select(id => (SlidePart)part.GetPartById(id.RelationshipId)).ToList();
        }

        private static P.Shape Shape(SlidePart slide, string name)
        {
            // Returns null when no top-level shape has the name, and throws if two have it.
            return slide.Slide.CommonSlideData.ShapeTree.Elements<P.Shape>().SingleOrDefault(shape => shape.NonVisualShapeProperties.NonVisualDrawingProperties.Name == name);
        }

        private static string Paragraphs(P.Shape shape)
        {
            // Joins paragraph texts with '|' so that empty paragraphs stay visible; paragraphs
            // 'a', '' and 'b' give 'a||b'.
            return string.Join("|", shape.TextBody.Elements<D.Paragraph>().Select(paragraph => paragraph.InnerText));
        }

        private static string Text(SlidePart slide, string name)
        {
            // Throws rather than returning null when the named shape is missing, because
            // Paragraphs reads its TextBody.
            return Paragraphs(Shape(slide, name));
        }

        private static string Notes(SlidePart slide)
        {
            // Returns null only when the slide has no notes part; otherwise exactly one shape
            // carrying a body placeholder must exist, or Single throws.
            var body = slide.NotesSlidePart?.NotesSlide.CommonSlideData.ShapeTree.Elements<P.Shape>()
                .Single(shape => shape.Descendants<P.PlaceholderShape>().Any(placeholder => placeholder.Type?.Value == P.PlaceholderValues.Body));
            return body == null ? null : Paragraphs(body);
        }

        private static string Layout(SlidePart slide)
        {
            // Gives the name of the slide's layout, such as 'TitleAndContent', 'Content' or
            // 'SectionHeader'.
            return slide.SlideLayoutPart.SlideLayout.CommonSlideData.Name;
        }
    }
}
