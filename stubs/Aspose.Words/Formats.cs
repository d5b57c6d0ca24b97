// Stand-in for Aspose.Words written from the calls in src/: fonts, paragraph formats, page setup, borders and shading.
using System.Collections.Generic;
using System.Drawing;

namespace Aspose.Words
{
    public enum Underline
    {
        None, Single
    }

    public enum ParagraphAlignment
    {
        Left, Center, Right
    }

    public enum BreakType
    {
        ParagraphBreak, PageBreak, SectionBreakNewPage
    }

    public enum Orientation
    {
        Portrait, Landscape
    }

    public enum PaperSize
    {
        A3, A4, A5, Letter, Legal
    }

    public enum BorderType
    {
        Bottom, Left, Right, Top
    }

    public enum LineStyle
    {
        None, Single, Double
    }

    /// <summary>
    /// Run formatting; a null Name and an empty Color leave the choice to the document defaults.
    /// </summary>
    public class Font
    {
        public string Name { get; set; }
        public double Size { get; set; } = 12;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public Underline Underline { get; set; }
        public Color Color { get; set; }

        public void ClearFormatting()
        {
            Name = null;
            Size = 12;
            Bold = Italic = false;
            Underline = Underline.None;
            Color = Color.Empty;
        }

        internal Font Clone()
        {
            return (Font) MemberwiseClone();
        }

        /// <summary>
        /// Two runs look the same when their keys are equal.
        /// </summary>
        internal string Key => $"{Name}|{Size}|{Bold}|{Italic}|{Underline}|{Color.ToArgb()}";
    }

    /// <summary>
    /// A document's paragraph style; renaming it renames it for every paragraph that uses it.
    /// </summary>
    public class Style
    {
        public string Name { get; set; } = "Normal";
    }

    public class ParagraphFormat
    {
        private readonly Document _doc;

        internal ParagraphFormat(Document doc)
        {
            _doc = doc;
        }

        public Style Style => _doc.Style;
        public ParagraphAlignment Alignment { get; set; }
        public double SpaceAfter { get; set; }

        public void ClearFormatting()
        {
            Alignment = ParagraphAlignment.Left;
            SpaceAfter = 0;
        }

        internal ParagraphFormat Clone(Document doc)
        {
            return new ParagraphFormat(doc) { Alignment = Alignment, SpaceAfter = SpaceAfter };
        }
    }

    /// <summary>
    /// Sizes in points; the paper size gives the portrait size, which the orientation turns.
    /// </summary>
    public class PageSetup
    {
        private static readonly Dictionary<PaperSize, SizeF> Sizes = new Dictionary<PaperSize, SizeF>
        {
            { PaperSize.A3, new SizeF(841.9f, 1190.55f) },
            { PaperSize.A4, new SizeF(595.3f, 841.9f) },
            { PaperSize.A5, new SizeF(419.55f, 595.3f) },
            { PaperSize.Letter, new SizeF(612, 792) },
            { PaperSize.Legal, new SizeF(612, 1008) },
        };

        private SizeF _portrait;

        public PageSetup()
        {
            ClearFormatting();
        }

        public PaperSize PaperSize
        {
            set => _portrait = Sizes[value];
        }

        public Orientation Orientation { get; set; }
        public double PageWidth => Orientation == Orientation.Landscape ? _portrait.Height : _portrait.Width;
        public double PageHeight => Orientation == Orientation.Landscape ? _portrait.Width : _portrait.Height;
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double HeaderDistance { get; set; }
        public double FooterDistance { get; set; }

        /// <summary>
        /// Back to a portrait Letter page with one-inch margins and half-inch header and footer.
        /// </summary>
        public void ClearFormatting()
        {
            PaperSize = PaperSize.Letter;
            Orientation = Orientation.Portrait;
            TopMargin = BottomMargin = LeftMargin = RightMargin = 72;
            HeaderDistance = FooterDistance = 36;
        }

        internal PageSetup Clone()
        {
            return (PageSetup) MemberwiseClone();
        }
    }

    public class Border
    {
        internal bool IsSet;
        private LineStyle _lineStyle;

        public LineStyle LineStyle
        {
            get => _lineStyle;
            set
            {
                _lineStyle = value;
                IsSet = true;
            }
        }

        public Color Color { get; set; }
    }

    public class BorderCollection
    {
        private readonly Dictionary<BorderType, Border> _borders = new Dictionary<BorderType, Border>
        {
            { BorderType.Top, new Border() }, { BorderType.Left, new Border() }, { BorderType.Bottom, new Border() }, { BorderType.Right, new Border() }
        };

        public Border this[BorderType type] => _borders[type];

        /// <summary>
        /// Sets the style of all four edges.
        /// </summary>
        public LineStyle LineStyle
        {
            set
            {
                foreach (var border in _borders.Values)
                    border.LineStyle = value;
            }
        }
    }

    public class Shading
    {
        public Color BackgroundPatternColor { get; set; }
    }
}
