// Stand-in for Aspose.Cells written from the calls in src/: a detached cell style, read from and applied to ClosedXML's.
using System;
using System.Drawing;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum TextAlignmentType { General, Left, Center, Right, Top, Bottom, Justify, Distributed, Fill }

    public enum BackgroundType { None, Solid }

    public enum BorderType { TopBorder, BottomBorder, LeftBorder, RightBorder }

    /// <summary>
    /// Named as ClosedXML's border styles, so each maps to the one of the same name.
    /// </summary>
    public enum CellBorderType { None, Thin, Medium, Thick, Dashed, Dotted, Double, Hair, MediumDashed, DashDot, MediumDashDot, DashDotDot, MediumDashDotDot, SlantDashDot }

    /// <summary>
    /// Chooses which parts of a style ApplyStyle writes.
    /// </summary>
    public class StyleFlag
    {
        internal static readonly StyleFlag All = new StyleFlag { Font = true, Locked = true, WrapText = true, HorizontalAlignment = true, VerticalAlignment = true, NumberFormat = true, CellShading = true };

        public bool Font { get; set; }
        public bool Locked { get; set; }
        public bool WrapText { get; set; }
        public bool HorizontalAlignment { get; set; }
        public bool VerticalAlignment { get; set; }
        public bool NumberFormat { get; set; }
        public bool CellShading { get; set; }
    }

    public class Font
    {
        public string Name { get; set; }
        public double DoubleSize { get; set; }

        /// <summary>
        /// Size can only be set here; in Aspose.Cells, Font.Size can also be read.
        /// </summary>
        public int Size
        {
            set { DoubleSize = value; }
        }

        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public Color Color { get; set; }
    }

    public class Border
    {
        public CellBorderType LineStyle { get; set; }
        public Color Color { get; set; }

        internal static void Apply(IXLBorder border, BorderType type, CellBorderType lineStyle, Color color)
        {
            var style = (XLBorderStyleValues)Enum.Parse(typeof(XLBorderStyleValues), lineStyle.ToString());
            var xlColor = color.IsEmpty ? null : XLColor.FromColor(color);
            switch (type)
            {
                case BorderType.TopBorder:
                    border.TopBorder = style;
                    border.TopBorderColor = xlColor ?? border.TopBorderColor;
                    break;
                case BorderType.BottomBorder:
                    border.BottomBorder = style;
                    border.BottomBorderColor = xlColor ?? border.BottomBorderColor;
                    break;
                case BorderType.LeftBorder:
                    border.LeftBorder = style;
                    border.LeftBorderColor = xlColor ?? border.LeftBorderColor;
                    break;
                default:
                    border.RightBorder = style;
                    border.RightBorderColor = xlColor ?? border.RightBorderColor;
                    break;
            }
        }
    }

    public class BorderCollection
    {
        private readonly Border[] _borders = { new Border(), new Border(), new Border(), new Border() };

        public Border this[BorderType type] => _borders[(int)type];
    }

    /// <summary>
    /// A style apart from any cell: changing it changes no cell until it is applied. A cell's
    /// fill is ForegroundColor with a solid Pattern; a conditional format's fill is BackgroundColor.
    /// </summary>
    public class Style
    {
        public Font Font { get; } = new Font();
        public BorderCollection Borders { get; } = new BorderCollection();
        public bool IsLocked { get; set; } = true;
        public bool IsTextWrapped { get; set; }
        public TextAlignmentType HorizontalAlignment { get; set; }
        public TextAlignmentType VerticalAlignment { get; set; } = TextAlignmentType.Bottom;
        public string CultureCustom { get; set; } = "";
        public Color ForegroundColor { get; set; }
        public Color BackgroundColor { get; set; }
        public BackgroundType Pattern { get; set; }

        internal static Style FromXl(IXLStyle xl)
        {
            var style = new Style
            {
                IsLocked = xl.Protection.Locked,
                IsTextWrapped = xl.Alignment.WrapText,
                HorizontalAlignment = Parse(xl.Alignment.Horizontal.ToString(), TextAlignmentType.General),
                VerticalAlignment = Parse(xl.Alignment.Vertical.ToString(), TextAlignmentType.Bottom),
                CultureCustom = xl.NumberFormat.Format ?? "",
                Pattern = xl.Fill.PatternType == XLFillPatternValues.Solid ? BackgroundType.Solid : BackgroundType.None,
            };
            style.ForegroundColor = style.Pattern == BackgroundType.Solid ? ToColor(xl.Fill.BackgroundColor) : Color.Empty;
            style.Font.Name = xl.Font.FontName;
            style.Font.DoubleSize = xl.Font.FontSize;
            style.Font.IsBold = xl.Font.Bold;
            style.Font.IsItalic = xl.Font.Italic;
            style.Font.Color = ToColor(xl.Font.FontColor);
            Read(style.Borders[BorderType.TopBorder], xl.Border.TopBorder, xl.Border.TopBorderColor);
            Read(style.Borders[BorderType.BottomBorder], xl.Border.BottomBorder, xl.Border.BottomBorderColor);
            Read(style.Borders[BorderType.LeftBorder], xl.Border.LeftBorder, xl.Border.LeftBorderColor);
            Read(style.Borders[BorderType.RightBorder], xl.Border.RightBorder, xl.Border.RightBorderColor);
            return style;
        }

        internal void ApplyTo(IXLStyle xl, StyleFlag flag)
        {
            if (flag.Font)
            {
                xl.Font.FontName = Font.Name;
                xl.Font.FontSize = Font.DoubleSize;
                xl.Font.Bold = Font.IsBold;
                xl.Font.Italic = Font.IsItalic;
                if (!Font.Color.IsEmpty)
                {
                    xl.Font.FontColor = XLColor.FromColor(Font.Color);
                }
            }
            if (flag.Locked)
            {
                xl.Protection.Locked = IsLocked;
            }
            if (flag.WrapText)
            {
                xl.Alignment.WrapText = IsTextWrapped;
            }
            if (flag.HorizontalAlignment)
            {
                xl.Alignment.Horizontal = Parse(HorizontalAlignment.ToString(), XLAlignmentHorizontalValues.General);
            }
            if (flag.VerticalAlignment)
            {
                xl.Alignment.Vertical = Parse(VerticalAlignment.ToString(), XLAlignmentVerticalValues.Bottom);
            }
            if (flag.NumberFormat)
            {
                if (string.IsNullOrEmpty(CultureCustom))
                {
                    xl.NumberFormat.NumberFormatId = 0;
                }
                else
                {
                    xl.NumberFormat.Format = CultureCustom;
                }
            }
            if (flag.CellShading)
            {
                if (Pattern == BackgroundType.Solid && !ForegroundColor.IsEmpty)
                {
                    xl.Fill.BackgroundColor = XLColor.FromColor(ForegroundColor);
                }
                else
                {
                    xl.Fill.PatternType = XLFillPatternValues.None;
                }
            }
        }

        /// <summary>
        /// Theme and automatic colours have no fixed RGB here and read as Color.Empty.
        /// </summary>
        internal static Color ToColor(XLColor color)
        {
            if (color == null || color.ColorType == XLColorType.Theme || (color.ColorType == XLColorType.Indexed && color.Indexed >= 64))
            {
                return Color.Empty;
            }
            return Color.FromArgb(color.Color.ToArgb());
        }

        private static void Read(Border border, XLBorderStyleValues style, XLColor color)
        {
            border.LineStyle = Parse(style.ToString(), CellBorderType.None);
            border.Color = ToColor(color);
        }

        private static T Parse<T>(string name, T fallback) where T : struct
        {
            T value;
            return Enum.TryParse(name, out value) ? value : fallback;
        }
    }
}
