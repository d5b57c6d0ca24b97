/*
 * Builds a PowerPoint file from a template embedded in the assembly, adding one slide per source.
 * Add picks a Handle overload by the source's runtime type: images fill the content placeholder
 * scaled to fit, text fills it directly, and full-page sources become coloured section headers.
 * The slide size can be set at any time and applies to the whole presentation.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Aspose.Slides;
using Board.Reporting.Report;
using ConvertUtil = Aspose.Words.ConvertUtil;

namespace Board.Reporting.PowerPoint.Aspose
{
    public class AsposePowerPointDocument : IReportDocument<IPowerPointSource>
    {
        /// <summary>
        /// Runs once, before the type is first used, so each instance is licensed.
        /// </summary>
        static AsposePowerPointDocument()
        {
            new License().SetLicense("Aspose.Total.lic");
        }

        private readonly Presentation _presentation;

        /// <summary>
        /// Write-only; EnsureFit scales slides already present to the new size.
        /// </summary>
        public PowerPointSlideSize SlideSize
        {
            set
            {
                var type = value == PowerPointSlideSize.WideScreen ? SlideSizeType.OnScreen16x9 : SlideSizeType.OnScreen;
                _presentation.SlideSize.SetSize(type, SlideSizeScaleType.EnsureFit);
            }
        }

        public AsposePowerPointDocument()
        {
            // The constructor depends on this embedded template being present in the assembly.
            var template = GetType().Assembly.GetManifestResourceStream("Board.Reporting.PowerPoint.Template.pptx");
            _presentation = new Presentation(template);
        }

        public void Save(string path)
        {
            _presentation.Save(path, global::Aspose.Slides.Export.SaveFormat.Pptx);
        }

        public Stream Save()
        {
            var stream = new MemoryStream();
            _presentation.Save(stream, global::Aspose.Slides.Export.SaveFormat.Pptx);
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public void Add(IPowerPointSource source)
        {
            // The dynamic cast makes overload resolution use the runtime type; unmatched sources
            // hit the IPowerPointSource overload and throw.
            Handle((dynamic)source);
        }

        private void Handle(IPowerPointSource source)
        {
            throw new System.NotImplementedException(string.Format("{0}.{1}({2})", nameof(AsposePowerPointDocument), nameof(Handle), source.GetType().Name));
        }

        private void Handle(PowerPointStreamSource source)
        {
            var slide = _presentation.AddNewContentSlide(source.Name);

            var shape = slide.GetContentPlaceholder();
            var image = _presentation.Images.AddImage(source.Stream);

            // The placeholder is measured in points and turned into pixels so it can be compared
            // with the image's pixel size.
            var placeholderWidth = ConvertUtil.PointToPixel(shape.Width);
            var placeholderHeight = ConvertUtil.PointToPixel(shape.Height);

            var scaleX = placeholderWidth/source.OriginWidth;
            var scaleY = placeholderHeight/source.OriginHeight;
            // The smaller ratio capped at 1: a 960 by 540 pixel placeholder and a 1920 by 1080
            // image give 0.5, so images shrink but never grow.
            var scale = (float) Math.Min(Math.Min(scaleX, scaleY), 1);

            var width = scale*ConvertUtil.PixelToPoint(source.OriginWidth);
            var height = scale*ConvertUtil.PixelToPoint(source.OriginHeight);

            // Centers the scaled image inside the placeholder's bounds.
            var x = shape.X + shape.Width/2 - width/2;
            var y = shape.Y + shape.Height/2 - height/2;

            // The frame takes the placeholder's size and name, and the relative scale below
            // shrinks it to the fitted size.
            var pictureFrame = slide.Shapes.AddPictureFrame(ShapeType.Rectangle, (float) x, (float) y, shape.Width, shape.Height, image);
            pictureFrame.Name = shape.Name;
            pictureFrame.RelativeScaleHeight = scale;
            pictureFrame.RelativeScaleWidth = scale;

            // Drops the placeholder so only the picture remains in its place.
            shape.RemovePlaceholder();

            if (string.IsNullOrEmpty(source.Annotation))
            {
                return;
            }

            var annotation = source.Annotation;

            // Turns the HTML annotation into plain notes: paragraph ends and blank paragraphs
            // become markers, tags are stripped, &nbsp; becomes a space, and each run of markers
            // collapses to one CRLF, e.g. "<p>A</p><p>B</p>" gives "A\r\nB\r\n".
            annotation = Regex.Replace(annotation, @"(<p><span>&nbsp;<\/span><\/p>)|(<\/p>)", @"#rn#", RegexOptions.Multiline);
            annotation = Regex.Replace(annotation, @"<[^>]+>", "", RegexOptions.Multiline);
            annotation = Regex.Replace(annotation, @"&nbsp;", " ", RegexOptions.Multiline);
            annotation = Regex.Replace(annotation, @"(#rn#\s*)+", "\r\n", RegexOptions.Multiline);

            slide.NotesSlideManager.AddNotesSlide().NotesTextFrame.Text = annotation;
        }

        private void Handle(PowerPointTextSource source)
        {
            var slide = _presentation.AddNewContentSlide(source.Name);

            var shape = slide.GetContentPlaceholder();

            // Line breaks become LF and one trailing break is dropped so the placeholder gets no
            // empty last paragraph.
            var text = Regex.Replace(source.Content, "\r\n", "\n", RegexOptions.Multiline);
            if (text.EndsWith("\n"))
            {
                text = text.Substring(0, text.Length - 1);
            }
            shape.TextFrame.Text = text;
        }

        private void Handle(ReportFullPageSource source)
        {
            var slide = _presentation.AddNewSectionHeader();

            // The slide's own solid background overrides the layout's.
            slide.Background.Type = global::Aspose.Slides.BackgroundType.OwnBackground;
            slide.Background.FillFormat.FillType = global::Aspose.Slides.FillType.Solid;
            slide.Background.FillFormat.SolidFillColor.Color = source.Background;

            var title = slide.GetTitlePlaceholder();
            title.TextFrame.Text = source.Title;
            // Setting Text rebuilds the portions, so the colour is applied to each portion
            // afterwards.
            foreach (var portion in title.TextFrame.Paragraphs.SelectMany(paragraph => paragraph.Portions))
            {
                portion.PortionFormat.FillFormat.FillType = global::Aspose.Slides.FillType.Solid;
                portion.PortionFormat.FillFormat.SolidFillColor.Color = source.TitleFont.Foreground;
            }

            var subTitle = slide.GetSubTitlePlaceholder();
            subTitle.TextFrame.Text = source.SubTitle;
            foreach (var portion in subTitle.TextFrame.Paragraphs.SelectMany(paragraph => paragraph.Portions))
            {
                portion.PortionFormat.FillFormat.FillType = global::Aspose.Slides.FillType.Solid;
                portion.PortionFormat.FillFormat.SolidFillColor.Color = source.SubTitleFont.Foreground;
            }
        }

        public bool IsLicensed()
        {
            // Checks licensing with a fresh License object.
            return new License().IsLicensed();
        }
    }
}
