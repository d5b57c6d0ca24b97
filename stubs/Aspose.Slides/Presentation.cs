// Stand-in for Aspose.Slides written from the calls in src/: a presentation read and written with DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Aspose.Slides.Export;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    /// <summary>
    /// A .pptx package kept open in memory; every change goes straight into its parts.
    /// </summary>
    public class Presentation
    {
        /// <summary>
        /// The package stays open in this buffer for the object's whole life; Aspose's Presentation
        /// implements IDisposable, but this stub has no Dispose, so the buffer and the open
        /// document are released only when the object is collected.
        /// </summary>
        private readonly MemoryStream _buffer = new MemoryStream();

        public Presentation(Stream stream)
        {
            Open(stream);
        }

        public Presentation(string path)
        {
            using (var file = File.OpenRead(path))
            {
                Open(file);
            }
        }

        internal PresentationDocument Document { get; private set; }
        internal PresentationPart Part => Document.PresentationPart;

        public SlideCollection Slides { get; private set; }
        public ImageCollection Images { get; private set; }
        public SlideSize SlideSize { get; private set; }

        /// <summary>
        /// The layouts of every master, in the order the masters list them.
        /// </summary>
        public IEnumerable<LayoutSlide> LayoutSlides => Part.SlideMasterParts.SelectMany(master =>
            master.SlideMaster.SlideLayoutIdList.Elements<P.SlideLayoutId>().Select(id => new LayoutSlide((SlideLayoutPart)master.GetPartById(id.RelationshipId))));

        private void Open(Stream stream)
        {
            stream.CopyTo(_buffer);
            _buffer.Position = 0;
            Document = PresentationDocument.Open(_buffer, true);
            Slides = new SlideCollection(this);
            Images = new ImageCollection();
            SlideSize = new SlideSize(this);
        }

        public void Save(string path, SaveFormat format)
        {
            using (var file = File.Create(path))
            {
                Save(file, format);
            }
        }

        /// <summary>
        /// The format argument is ignored, and the output is always a .pptx package (Pptx is this
        /// enum's only value), whereas Aspose writes whichever format it is given.
        /// </summary>
        public void Save(Stream stream, SaveFormat format)
        {
            Document.Save();
            using (Document.Clone(stream, false))
            {
            }
        }
    }

    public class LayoutSlide
    {
        internal LayoutSlide(SlideLayoutPart part)
        {
            Part = part;
        }

        internal SlideLayoutPart Part { get; }

        public string Name => Part.SlideLayout.CommonSlideData.Name;
    }

    public class SlideCollection
    {
        private readonly Presentation _presentation;

        internal SlideCollection(Presentation presentation)
        {
            _presentation = presentation;
        }

        private IEnumerable<P.SlideId> Ids => _presentation.Part.Presentation.SlideIdList?.Elements<P.SlideId>() ?? Enumerable.Empty<P.SlideId>();

        public int Count => Ids.Count();

        public ISlide this[int index] => new Slide(_presentation, (SlidePart)_presentation.Part.GetPartById(Ids.ElementAt(index).RelationshipId));

        /// <summary>
        /// Appends a slide on the layout, carrying a copy of each of the layout's placeholder shapes
        /// (name, position and size) with an empty text body.
        /// </summary>
        public ISlide AddEmptySlide(LayoutSlide layout)
        {
            var part = _presentation.Part.AddNewPart<SlidePart>();
            part.AddPart(layout.Part);
            var tree = Xml.NewTree();
            foreach (var shape in layout.Part.SlideLayout.CommonSlideData.ShapeTree.Elements<P.Shape>().Where(Xml.IsPlaceholder))
            {
                var copy = (P.Shape)shape.CloneNode(true);
                copy.TextBody?.Remove();
                copy.Append(Xml.NewTextBody());
                tree.Append(copy);
            }
            part.Slide = new P.Slide(new P.CommonSlideData(tree), new P.ColorMapOverride(new D.MasterColorMapping()));

            var presentation = _presentation.Part.Presentation;
            var list = presentation.SlideIdList ?? presentation.InsertAfter(new P.SlideIdList(),
                (OpenXmlElement)presentation.HandoutMasterIdList ?? (OpenXmlElement)presentation.NotesMasterIdList ?? presentation.SlideMasterIdList);
            var id = Ids.Select(slideId => slideId.Id.Value).DefaultIfEmpty(255u).Max() + 1;
            list.Append(new P.SlideId { Id = id, RelationshipId = _presentation.Part.GetIdOfPart(part) });
            return new Slide(_presentation, part);
        }
    }

    public class ImageCollection
    {
        /// <summary>
        /// Aspose adds the image to the presentation's image collection, but this stub stores
        /// nothing: it only returns the image's bytes and MIME type, and a package takes them in
        /// only when a picture frame embeds them.
        /// </summary>
        public PPImage AddImage(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;
            using (var image = Image.FromStream(buffer))
            {
                var mimeType = ImageCodecInfo.GetImageDecoders().First(codec => codec.FormatID == image.RawFormat.Guid).MimeType;
                return new PPImage(buffer.ToArray(), mimeType);
            }
        }
    }

    /// <summary>
    /// An image held by the presentation until a picture frame puts it into a slide part.
    /// </summary>
    public class PPImage
    {
        internal PPImage(byte[] data, string contentType)
        {
            Data = data;
            ContentType = contentType;
        }

        internal byte[] Data { get; }
        internal string ContentType { get; }
    }

    public enum SlideSizeType
    {
        OnScreen,
        OnScreen16x9
    }

    public enum SlideSizeScaleType
    {
        EnsureFit
    }

    public class SlideSize
    {
        private readonly Presentation _presentation;

        internal SlideSize(Presentation presentation)
        {
            _presentation = presentation;
        }

        /// <summary>
        /// Sets a 10 inch wide on-screen size (4:3 or 16:9); EnsureFit scales the shapes of every
        /// slide, layout and master by one factor so they fit the new size, and centres them.
        /// </summary>
        public void SetSize(SlideSizeType type, SlideSizeScaleType scaleType)
        {
            var size = _presentation.Part.Presentation.SlideSize;
            long width = 9144000, height = type == SlideSizeType.OnScreen16x9 ? 5143500 : 6858000;
            var scale = Math.Min(Math.Min((double)width / size.Cx.Value, (double)height / size.Cy.Value), 1);
            var dx = (long)((width - size.Cx.Value * scale) / 2);
            var dy = (long)((height - size.Cy.Value * scale) / 2);

            var part = _presentation.Part;
            var roots = part.SlideParts.Select(slide => (OpenXmlElement)slide.Slide)
                .Concat(part.SlideMasterParts.Select(master => master.SlideMaster))
                .Concat(part.SlideMasterParts.SelectMany(master => master.SlideLayoutParts).Select(layout => layout.SlideLayout));
            foreach (var root in roots)
            {
                foreach (var transform in root.Descendants<P.ShapeTree>().First().Elements()
                    .Select(shape => shape.GetFirstChild<P.ShapeProperties>()?.Transform2D).Where(transform => transform != null))
                {
                    if (transform.Offset != null)
                    {
                        transform.Offset.X = (long)(transform.Offset.X * scale) + dx;
                        transform.Offset.Y = (long)(transform.Offset.Y * scale) + dy;
                    }
                    if (transform.Extents != null)
                    {
                        transform.Extents.Cx = (long)(transform.Extents.Cx * scale);
                        transform.Extents.Cy = (long)(transform.Extents.Cy * scale);
                    }
                }
            }
            size.Cx = (int)width;
            size.Cy = (int)height;
            size.Type = type == SlideSizeType.OnScreen16x9 ? P.SlideSizeValues.Screen16x9 : P.SlideSizeValues.Screen4x3;
        }
    }
}
