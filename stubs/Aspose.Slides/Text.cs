// Stand-in for Aspose.Slides written from the calls in src/: text frames, paragraphs, portions and solid fills.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using D = DocumentFormat.OpenXml.Drawing;

namespace Aspose.Slides
{
    /// <summary>
    /// A shape's text body: one a:p a paragraph, one a:r a portion.
    /// </summary>
    public class TextFrame
    {
        private readonly OpenXmlCompositeElement _body;

        internal TextFrame(OpenXmlCompositeElement body)
        {
            _body = body;
        }

        /// <summary>
        /// Reads the paragraphs joined by "\r\n"; writing makes one paragraph a line ("\r\n", "\r"
        /// or "\n" end a line), with one portion for a line that has text.
        /// </summary>
        public string Text
        {
            get { return string.Join("\r\n", Paragraphs.Select(paragraph => paragraph.Text)); }
            set
            {
                _body.RemoveAllChildren<D.Paragraph>();
                foreach (var line in (value ?? "").Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
                {
                    _body.Append(line.Length == 0 ? new D.Paragraph() : new D.Paragraph(new D.Run(new D.RunProperties { Language = "en-US" }, new D.Text(line))));
                }
            }
        }

        public IEnumerable<Paragraph> Paragraphs => _body.Elements<D.Paragraph>().Select(paragraph => new Paragraph(paragraph));
    }

    public class Paragraph
    {
        private readonly D.Paragraph _paragraph;

        internal Paragraph(D.Paragraph paragraph)
        {
            _paragraph = paragraph;
        }

        internal string Text => string.Concat(_paragraph.Elements<D.Run>().Select(run => run.Text?.Text));

        public IEnumerable<Portion> Portions => _paragraph.Elements<D.Run>().Select(run => new Portion(run));
    }

    public class Portion
    {
        private readonly D.Run _run;

        internal Portion(D.Run run)
        {
            _run = run;
        }

        public PortionFormat PortionFormat => new PortionFormat(_run.RunProperties ?? _run.PrependChild(new D.RunProperties()));
    }

    public class PortionFormat
    {
        private readonly D.RunProperties _properties;

        internal PortionFormat(D.RunProperties properties)
        {
            _properties = properties;
        }

        public FillFormat FillFormat => new FillFormat(_properties);
    }

    public enum FillType
    {
        Solid
    }

    /// <summary>
    /// The fill held in an element such as a:rPr or p:bgPr.
    /// </summary>
    public class FillFormat
    {
        private readonly OpenXmlCompositeElement _owner;

        internal FillFormat(OpenXmlCompositeElement owner)
        {
            _owner = owner;
        }

        public FillType FillType
        {
            set
            {
                if (value == FillType.Solid)
                {
                    SolidFill();
                }
            }
        }

        public ColorFormat SolidFillColor => new ColorFormat(this);

        internal D.SolidFill ExistingSolidFill => _owner.GetFirstChild<D.SolidFill>();

        /// <summary>
        /// The a:solidFill, put in place of any other fill (after a:ln, which comes first in a:rPr).
        /// </summary>
        internal D.SolidFill SolidFill()
        {
            var fill = ExistingSolidFill;
            if (fill != null)
            {
                return fill;
            }
            foreach (var other in _owner.Elements().Where(e => e is D.NoFill || e is D.GradientFill || e is D.PatternFill || e is D.BlipFill).ToList())
            {
                other.Remove();
            }
            var outline = _owner.GetFirstChild<D.Outline>();
            return outline != null ? outline.InsertAfterSelf(new D.SolidFill()) : _owner.PrependChild(new D.SolidFill());
        }
    }

    public class ColorFormat
    {
        private readonly FillFormat _fill;

        internal ColorFormat(FillFormat fill)
        {
            _fill = fill;
        }

        /// <summary>
        /// An RGB colour (a:srgbClr).
        /// </summary>
        public Color Color
        {
            set
            {
                var fill = _fill.SolidFill();
                fill.RemoveAllChildren();
                fill.Append(new D.RgbColorModelHex { Val = (value.ToArgb() & 0xFFFFFF).ToString("X6") });
            }
        }

        internal static Color Read(D.SolidFill fill)
        {
            var value = fill?.RgbColorModelHex?.Val?.Value;
            return value == null ? Color.Empty : Color.FromArgb(unchecked((int)0xFF000000) | int.Parse(value, NumberStyles.HexNumber));
        }
    }
}
