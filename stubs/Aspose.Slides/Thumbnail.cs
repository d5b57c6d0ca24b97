// Stand-in for Aspose.Slides written from the calls in src/: a plain renderer of a slide into a bitmap.
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    /// <summary>
    /// Draws a slide at one pixel a point: its background colour (own, else layout's, else
    /// master's, else white), then its shapes in order, pictures stretched over their frames and
    /// text one paragraph under the other in the colour and size of its first portion (18 pt and
    /// black when unset). The same slide always gives the same pixels.
    /// </summary>
    internal static class Thumbnail
    {
        private const float DefaultFontSize = 18;

        internal static Bitmap Draw(SlidePart part, P.SlideSize size)
        {
            var bitmap = new Bitmap(size.Cx.Value / 12700, size.Cy.Value / 12700);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(BackgroundColor(part));
                graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
                foreach (var shape in new ShapeCollection(part))
                {
                    var box = new RectangleF(shape.X, shape.Y, shape.Width, shape.Height);
                    if (shape is PictureFrame picture)
                    {
                        using (var image = picture.LoadImage())
                        {
                            if (image != null)
                            {
                                graphics.DrawImage(image, box);
                            }
                        }
                    }
                    else if (shape is AutoShape autoShape && autoShape.TextBody != null)
                    {
                        DrawText(graphics, autoShape.TextBody, box);
                    }
                }
            }
            return bitmap;
        }

        private static Color BackgroundColor(SlidePart part)
        {
            var layout = part.SlideLayoutPart;
            var color = new OpenXmlElement[] { part.Slide, layout?.SlideLayout, layout?.SlideMasterPart?.SlideMaster }
                .Select(root => ColorFormat.Read(root?.GetFirstChild<P.CommonSlideData>()?.Background?.BackgroundProperties?.GetFirstChild<D.SolidFill>()))
                .FirstOrDefault(found => !found.IsEmpty);
            return color.IsEmpty ? Color.White : color;
        }

        private static void DrawText(Graphics graphics, P.TextBody body, RectangleF box)
        {
            var top = box.Top;
            foreach (var paragraph in body.Elements<D.Paragraph>())
            {
                var runs = paragraph.Elements<D.Run>().ToList();
                var text = string.Concat(runs.Select(run => run.Text?.Text));
                var properties = runs.FirstOrDefault()?.RunProperties;
                var fontSize = properties?.FontSize != null ? properties.FontSize.Value / 100f : DefaultFontSize;
                var color = ColorFormat.Read(properties?.GetFirstChild<D.SolidFill>());
                using (var font = new Font(FontFamily.GenericSansSerif, fontSize, GraphicsUnit.Pixel))
                using (var brush = new SolidBrush(color.IsEmpty ? Color.Black : color))
                {
                    if (box.Bottom - top <= 0)
                    {
                        return;
                    }
                    graphics.DrawString(text, font, brush, new RectangleF(box.Left, top, box.Width, box.Bottom - top));
                    top += graphics.MeasureString(text.Length == 0 ? " " : text, font, (int)box.Width).Height;
                }
            }
        }
    }
}
