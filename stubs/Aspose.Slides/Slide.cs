// Stand-in for Aspose.Slides written from the calls in src/: slides, their background and their notes.
using System.Drawing;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using D = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Aspose.Slides
{
    public interface ISlide
    {
        ShapeCollection Shapes { get; }
        NotesSlideManager NotesSlideManager { get; }
        Background Background { get; }

        Bitmap GetThumbnail();
    }

    internal class Slide : ISlide
    {
        private readonly Presentation _presentation;
        private readonly SlidePart _part;

        internal Slide(Presentation presentation, SlidePart part)
        {
            _presentation = presentation;
            _part = part;
        }

        public ShapeCollection Shapes => new ShapeCollection(_part);
        public NotesSlideManager NotesSlideManager => new NotesSlideManager(_presentation, _part);
        public Background Background => new Background(_part.Slide.CommonSlideData);

        /// <summary>
        /// Aspose renders the whole slide, including shape geometry, fills and lines, but this stub
        /// draws only a solid background colour, pictures and plain text, at one pixel per point.
        /// </summary>
        public Bitmap GetThumbnail()
        {
            return Thumbnail.Draw(_part, _presentation.Part.Presentation.SlideSize);
        }
    }

    public enum BackgroundType
    {
        OwnBackground
    }

    /// <summary>
    /// The slide's own background (p:bg/p:bgPr); without one the slide shows its layout's or master's.
    /// </summary>
    public class Background
    {
        private readonly P.CommonSlideData _data;

        internal Background(P.CommonSlideData data)
        {
            _data = data;
        }

        public BackgroundType Type
        {
            set
            {
                if (value == BackgroundType.OwnBackground)
                {
                    OwnProperties();
                }
            }
        }

        public FillFormat FillFormat => new FillFormat(OwnProperties());

        private P.BackgroundProperties OwnProperties()
        {
            var properties = _data.Background?.BackgroundProperties;
            if (properties == null)
            {
                _data.Background?.Remove();
                properties = new P.BackgroundProperties(new D.NoFill(), new D.EffectList());
                _data.PrependChild(new P.Background(properties));
            }
            return properties;
        }
    }

    public class NotesSlideManager
    {
        private readonly Presentation _presentation;
        private readonly SlidePart _slide;

        internal NotesSlideManager(Presentation presentation, SlidePart slide)
        {
            _presentation = presentation;
            _slide = slide;
        }

        /// <summary>
        /// Null while the slide has no notes.
        /// </summary>
        public NotesSlide NotesSlide => _slide.NotesSlidePart == null ? null : new NotesSlide(_slide.NotesSlidePart);

        /// <summary>
        /// Gives the slide's notes, making them (and the presentation's notes master) when missing.
        /// </summary>
        public NotesSlide AddNotesSlide()
        {
            if (_slide.NotesSlidePart == null)
            {
                var notes = _slide.AddNewPart<NotesSlidePart>();
                notes.AddPart(_slide);
                notes.AddPart(NotesMaster());
                notes.NotesSlide = new P.NotesSlide(
                    new P.CommonSlideData(Xml.NewTree(
                        Xml.NewPlaceholder(2, "Slide Image Placeholder 1", P.PlaceholderValues.SlideImage, null),
                        Xml.NewPlaceholder(3, "Notes Placeholder 2", P.PlaceholderValues.Body, null))),
                    new P.ColorMapOverride(new D.MasterColorMapping()));
            }
            return NotesSlide;
        }

        private NotesMasterPart NotesMaster()
        {
            var part = _presentation.Part;
            if (part.NotesMasterPart != null)
            {
                return part.NotesMasterPart;
            }
            var master = part.AddNewPart<NotesMasterPart>();
            var slideMaster = part.SlideMasterParts.First();
            using (var theme = slideMaster.ThemePart.GetStream())
            {
                master.AddNewPart<ThemePart>().FeedData(theme);
            }
            master.NotesMaster = new P.NotesMaster(
                new P.CommonSlideData(Xml.NewTree(
                    Xml.NewPlaceholder(2, "Slide Image Placeholder 1", P.PlaceholderValues.SlideImage, Xml.NewTransform(1143000, 685800, 4572000, 3429000)),
                    Xml.NewPlaceholder(3, "Notes Placeholder 2", P.PlaceholderValues.Body, Xml.NewTransform(685800, 4343400, 5486400, 4114800)))),
                (P.ColorMap)slideMaster.SlideMaster.ColorMap.CloneNode(true));
            part.Presentation.InsertAfter(new P.NotesMasterIdList(new P.NotesMasterId { Id = part.GetIdOfPart(master) }), part.Presentation.SlideMasterIdList);
            return master;
        }
    }

    public class NotesSlide
    {
        private readonly NotesSlidePart _part;

        internal NotesSlide(NotesSlidePart part)
        {
            _part = part;
        }

        /// <summary>
        /// The text of the notes' body placeholder; null when the notes have none.
        /// </summary>
        public TextFrame NotesTextFrame
        {
            get
            {
                var body = _part.NotesSlide.CommonSlideData.ShapeTree.Elements<P.Shape>()
                    .FirstOrDefault(shape => shape.Descendants<P.PlaceholderShape>().Any(placeholder => placeholder.Type?.Value == P.PlaceholderValues.Body));
                return body == null ? null : new AutoShape(body, null).TextFrame;
            }
        }
    }

    /// <summary>
    /// The PresentationML pieces that new slides, notes and shapes are built from.
    /// </summary>
    internal static class Xml
    {
        internal static P.ShapeTree NewTree(params OpenXmlElement[] shapes)
        {
            var tree = new P.ShapeTree(
                new P.NonVisualGroupShapeProperties(new P.NonVisualDrawingProperties { Id = 1, Name = "" }, new P.NonVisualGroupShapeDrawingProperties(), new P.ApplicationNonVisualDrawingProperties()),
                new P.GroupShapeProperties());
            tree.Append(shapes);
            return tree;
        }

        internal static P.TextBody NewTextBody()
        {
            return new P.TextBody(new D.BodyProperties(), new D.ListStyle(), new D.Paragraph());
        }

        internal static D.Transform2D NewTransform(long x, long y, long width, long height)
        {
            return new D.Transform2D(new D.Offset { X = x, Y = y }, new D.Extents { Cx = width, Cy = height });
        }

        internal static P.Shape NewPlaceholder(uint id, string name, P.PlaceholderValues type, D.Transform2D transform)
        {
            var placeholder = new P.PlaceholderShape { Type = type };
            if (type == P.PlaceholderValues.Body)
            {
                placeholder.Index = 1;
            }
            var shape = new P.Shape(
                new P.NonVisualShapeProperties(new P.NonVisualDrawingProperties { Id = id, Name = name },
                    new P.NonVisualShapeDrawingProperties(new D.ShapeLocks { NoGrouping = true }), new P.ApplicationNonVisualDrawingProperties(placeholder)),
                transform == null ? new P.ShapeProperties() : new P.ShapeProperties(transform));
            if (type == P.PlaceholderValues.Body)
            {
                shape.Append(NewTextBody());
            }
            return shape;
        }

        internal static bool IsPlaceholder(P.Shape shape)
        {
            return shape.Descendants<P.PlaceholderShape>().Any();
        }
    }
}
