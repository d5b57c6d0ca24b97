// Stand-in for Aspose.Slides written from the calls in src/: a slide's shapes and picture frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    public enum ShapeType
    {
        Rectangle
    }

    /// <summary>
    /// The shapes of a slide's shape tree, in drawing order: p:sp as AutoShape, p:pic as PictureFrame.
    /// </summary>
    public class ShapeCollection : IEnumerable<Shape>
    {
        private readonly SlidePart _part;

        internal ShapeCollection(SlidePart part)
        {
            _part = part;
        }

        private P.ShapeTree Tree => _part.Slide.CommonSlideData.ShapeTree;

        public IEnumerator<Shape> GetEnumerator()
        {
            foreach (var element in Tree.Elements())
            {
                if (element is P.Shape shape)
                {
                    yield return new AutoShape(shape, _part);
                }
                else if (element is P.Picture picture)
                {
                    yield return new PictureFrame(picture, _part);
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Puts the image into the slide part and adds a rectangular frame showing it stretched over
        /// the given box (points).
        /// </summary>
        public PictureFrame AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, PPImage image)
        {
            var imagePart = _part.AddImagePart(image.ContentType);
            using (var data = new MemoryStream(image.Data))
            {
                imagePart.FeedData(data);
            }
            var id = Tree.Descendants<P.NonVisualDrawingProperties>().Max(properties => properties.Id.Value) + 1;
            var picture = new P.Picture(
                new P.NonVisualPictureProperties(new P.NonVisualDrawingProperties { Id = id, Name = "Picture " + id },
                    new P.NonVisualPictureDrawingProperties(new D.PictureLocks { NoChangeAspect = true }), new P.ApplicationNonVisualDrawingProperties()),
                new P.BlipFill(new D.Blip { Embed = _part.GetIdOfPart(imagePart) }, new D.Stretch(new D.FillRectangle())),
                new P.ShapeProperties(Xml.NewTransform(Shape.Emu(x), Shape.Emu(y), Shape.Emu(width), Shape.Emu(height)),
                    new D.PresetGeometry(new D.AdjustValueList()) { Preset = D.ShapeTypeValues.Rectangle }));
            Tree.Append(picture);
            return new PictureFrame(picture, _part);
        }
    }

    /// <summary>
    /// A shape's name, and its place and size in points from its own a:xfrm; a placeholder without
    /// one takes that of the matching placeholder (by index when it has one, else by type) of its
    /// layout, else of its master; 0 when none has one.
    /// </summary>
    public abstract class Shape
    {
        private const float EmuPerPoint = 12700;
        private readonly SlidePart _slide;

        internal Shape(OpenXmlCompositeElement element, SlidePart slide)
        {
            Element = element;
            _slide = slide;
        }

        internal OpenXmlCompositeElement Element { get; }

        internal D.Transform2D OwnTransform => OwnTransformOf(Element);

        internal D.Transform2D Transform => OwnTransform ?? InheritedTransform();

        private static D.Transform2D OwnTransformOf(OpenXmlElement shape)
        {
            return shape.GetFirstChild<P.ShapeProperties>()?.Transform2D;
        }

        private D.Transform2D InheritedTransform()
        {
            var placeholder = Element.Descendants<P.PlaceholderShape>().FirstOrDefault();
            var layout = _slide?.SlideLayoutPart;
            if (placeholder == null || layout == null)
            {
                return null;
            }
            var trees = new[] { layout.SlideLayout.CommonSlideData.ShapeTree, layout.SlideMasterPart?.SlideMaster.CommonSlideData.ShapeTree };
            return trees.Where(tree => tree != null).SelectMany(tree => tree.Elements<P.Shape>())
                .Select(shape => new { Placeholder = shape.Descendants<P.PlaceholderShape>().FirstOrDefault(), Transform = OwnTransformOf(shape) })
                .Where(candidate => candidate.Placeholder != null && candidate.Transform != null)
                .Where(candidate => placeholder.Index != null ? candidate.Placeholder.Index?.Value == placeholder.Index.Value : candidate.Placeholder.Type?.Value == placeholder.Type?.Value)
                .Select(candidate => candidate.Transform).FirstOrDefault();
        }

        private P.NonVisualDrawingProperties Properties => Element.Descendants<P.NonVisualDrawingProperties>().First();

        public string Name
        {
            get { return Properties.Name; }
            set { Properties.Name = value; }
        }

        public float X => Points(Transform?.Offset?.X);
        public float Y => Points(Transform?.Offset?.Y);
        public float Width => Points(Transform?.Extents?.Cx);
        public float Height => Points(Transform?.Extents?.Cy);

        internal static long Emu(double points)
        {
            return (long)Math.Round(points * EmuPerPoint);
        }

        private static float Points(long? emu)
        {
            return (emu ?? 0) / EmuPerPoint;
        }
    }

    public class AutoShape : Shape
    {
        internal AutoShape(P.Shape shape, SlidePart slide) : base(shape, slide)
        {
        }

        internal P.TextBody TextBody => ((P.Shape)Element).TextBody;

        public TextFrame TextFrame => new TextFrame(TextBody ?? Element.AppendChild(Xml.NewTextBody()));

        /// <summary>
        /// Takes the placeholder off the slide.
        /// </summary>
        public void RemovePlaceholder()
        {
            Element.Remove();
        }
    }

    public class PictureFrame : Shape
    {
        private readonly SlidePart _part;

        internal PictureFrame(P.Picture picture, SlidePart part) : base(picture, part)
        {
            _part = part;
        }

        /// <summary>
        /// Width and height as factors of the image's own size, one pixel a 1/96 inch as callers
        /// measure it; setting one resizes the frame and keeps its top left corner.
        /// </summary>
        public float RelativeScaleWidth
        {
            set { OwnTransform.Extents.Cx = Emu(value * NativeSize().Width); }
        }

        public float RelativeScaleHeight
        {
            set { OwnTransform.Extents.Cy = Emu(value * NativeSize().Height); }
        }

        private SizeF NativeSize()
        {
            using (var image = LoadImage())
            {
                return image == null ? SizeF.Empty : new SizeF(image.Width * 72f / 96, image.Height * 72f / 96);
            }
        }

        /// <summary>
        /// The image the frame shows, or null when it embeds none.
        /// </summary>
        internal Image LoadImage()
        {
            var id = Element.GetFirstChild<P.BlipFill>()?.Blip?.Embed?.Value;
            if (id == null)
            {
                return null;
            }
            var buffer = new MemoryStream();
            using (var stream = _part.GetPartById(id).GetStream())
            {
                stream.CopyTo(buffer);
            }
            return Image.FromStream(buffer);
        }
    }
}
