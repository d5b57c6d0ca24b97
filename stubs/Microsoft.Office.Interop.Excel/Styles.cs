// A stand-in for Excel's automation interface, written from the calls in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Colours as Excel gives them: OLE numbers (red + green * 256 + blue * 65536) held in a double.
    /// </summary>
    internal static class Colors
    {
        internal static object ToOle(XLColor color, XLWorkbook workbook, double none)
        {
            if (color == null || !color.HasValue || color.ColorType == XLColorType.Indexed && color.Indexed == 64)
            {
                return none;
            }
            var c = color.ColorType == XLColorType.Theme ? workbook.Theme.ResolveThemeColor(color.ThemeColor).Color : color.Color;
            return (double)(c.R + c.G * 256 + c.B * 65536);
        }

        internal static XLColor FromOle(object ole)
        {
            var value = Convert.ToInt32(ole);
            return XLColor.FromArgb(value & 255, (value >> 8) & 255, (value >> 16) & 255);
        }
    }

    /// <summary>
    /// The style of a range (read from its cells, null where they differ) or of a conditional format.
    /// </summary>
    public abstract class StyleView
    {
        private readonly Func<IEnumerable<IXLStyle>> _read;
        internal readonly IXLStyle Write;
        internal readonly XLWorkbook Workbook;

        internal StyleView(Func<IEnumerable<IXLStyle>> read, IXLStyle write, XLWorkbook workbook)
        {
            _read = read;
            Write = write;
            Workbook = workbook;
        }

        internal object Get(Func<IXLStyle, object> pick)
        {
            return Range.Same(_read().Select(pick));
        }
    }

    public class Font : StyleView
    {
        internal Font(Func<IEnumerable<IXLStyle>> read, IXLStyle write, XLWorkbook workbook)
            : base(read, write, workbook)
        {
        }

        public dynamic Name { get { return Get(s => s.Font.FontName); } set { Write.Font.FontName = (string)value; } }

        public dynamic Size { get { return Get(s => s.Font.FontSize); } set { Write.Font.FontSize = Convert.ToDouble(value); } }

        public dynamic Bold { get { return Get(s => s.Font.Bold); } set { Write.Font.Bold = Convert.ToBoolean(value); } }

        public dynamic Italic { get { return Get(s => s.Font.Italic); } set { Write.Font.Italic = Convert.ToBoolean(value); } }

        /// <summary>
        /// An automatic (unset) font colour reads as black.
        /// </summary>
        public dynamic Color
        {
            get { return Get(s => Colors.ToOle(s.Font.FontColor, Workbook, 0)); }
            set { Write.Font.FontColor = Colors.FromOle(value); }
        }
    }

    /// <summary>
    /// No fill reads as white, as in Excel.
    /// </summary>
    public class Interior : StyleView
    {
        internal Interior(Func<IEnumerable<IXLStyle>> read, IXLStyle write, XLWorkbook workbook)
            : base(read, write, workbook)
        {
        }

        public object Color
        {
            get { return Get(s => s.Fill.PatternType == XLFillPatternValues.None ? 16777215.0 : Colors.ToOle(s.Fill.BackgroundColor, Workbook, 16777215)); }
            set { Write.Fill.BackgroundColor = Colors.FromOle(value); }
        }
    }

    /// <summary>
    /// The borders of a range. Read as a whole, the four outer edges give their common value; for
    /// differing edges each reads null, as in Excel.
    /// </summary>
    public class Borders
    {
        private static readonly XlBordersIndex[] Edges =
        {
            XlBordersIndex.xlEdgeLeft, XlBordersIndex.xlEdgeTop, XlBordersIndex.xlEdgeBottom, XlBordersIndex.xlEdgeRight
        };

        private readonly Range _range;

        internal Borders(Range range)
        {
            _range = range;
        }

        public Border this[XlBordersIndex Index] { get { return new Border(_range, Index); } }

        public dynamic Color { get { return Range.Same(Edges.Select(e => (object)this[e].Color)); } }

        public dynamic LineStyle { get { return Range.Same(Edges.Select(e => (object)this[e].LineStyle)); } }

        public dynamic Weight { get { return Range.Same(Edges.Select(e => (object)this[e].Weight)); } }
    }

    /// <summary>
    /// One edge of a range: the left side of its first column, the bottom of its last row and so on.
    /// Excel's line style and weight together make one ClosedXML border style.
    /// </summary>
    public class Border
    {
        private const int None = (int)XlLineStyle.xlLineStyleNone, Continuous = (int)XlLineStyle.xlContinuous,
            Thin = (int)XlBorderWeight.xlThin, Medium = (int)XlBorderWeight.xlMedium, Thick = (int)XlBorderWeight.xlThick;

        /// <summary>
        /// ClosedXML style, Excel line style (xlDash -4115, xlDot -4118, xlDouble -4119, xlDashDot 4,
        /// xlDashDotDot 5, xlSlantDashDot 13) and Excel weight (xlHairline 1).
        /// </summary>
        private static readonly Tuple<XLBorderStyleValues, int, int>[] Styles =
        {
            Tuple.Create(XLBorderStyleValues.Thin, Continuous, Thin),
            Tuple.Create(XLBorderStyleValues.Medium, Continuous, Medium),
            Tuple.Create(XLBorderStyleValues.Thick, Continuous, Thick),
            Tuple.Create(XLBorderStyleValues.Hair, Continuous, 1),
            Tuple.Create(XLBorderStyleValues.Dashed, -4115, Thin),
            Tuple.Create(XLBorderStyleValues.MediumDashed, -4115, Medium),
            Tuple.Create(XLBorderStyleValues.Dotted, -4118, Thin),
            Tuple.Create(XLBorderStyleValues.Double, -4119, Thick),
            Tuple.Create(XLBorderStyleValues.DashDot, 4, Thin),
            Tuple.Create(XLBorderStyleValues.MediumDashDot, 4, Medium),
            Tuple.Create(XLBorderStyleValues.DashDotDot, 5, Thin),
            Tuple.Create(XLBorderStyleValues.MediumDashDotDot, 5, Medium),
            Tuple.Create(XLBorderStyleValues.SlantDashDot, 13, Medium)
        };

        private readonly Range _edge;
        private readonly XlBordersIndex _index;

        internal Border(Range range, XlBordersIndex index)
        {
            _index = index;
            var sheet = range.Worksheet;
            _edge = index == XlBordersIndex.xlEdgeLeft ? new Range(sheet, range.R1, range.C1, range.R2, range.C1)
                : index == XlBordersIndex.xlEdgeRight ? new Range(sheet, range.R1, range.C2, range.R2, range.C2)
                : index == XlBordersIndex.xlEdgeTop ? new Range(sheet, range.R1, range.C1, range.R1, range.C2)
                : new Range(sheet, range.R2, range.C1, range.R2, range.C2);
        }

        public dynamic Color
        {
            get { return Range.Same(_edge.StylesRead().Select(s => Colors.ToOle(Sides[_index](s.Border).Item2, _edge.Worksheet.Workbook.Xl, 0))); }
            set { Setters[_index](_edge.Xl.Style.Border, null, Colors.FromOle(value)); }
        }

        /// <summary>
        /// A line style without a border reads as xlLineStyleNone; setting one keeps the weight.
        /// </summary>
        public dynamic LineStyle
        {
            get { return Range.Same(_edge.StylesRead().Select(s => (object)Find(Sides[_index](s.Border).Item1, t => t.Item2, None))); }
            set
            {
                int lineStyle = Convert.ToInt32(value), weight = Convert.ToInt32(Weight ?? Thin);
                Setters[_index](_edge.Xl.Style.Border, lineStyle == None ? XLBorderStyleValues.None : Match(lineStyle, weight), null);
            }
        }

        /// <summary>
        /// An edge without a border weighs xlThin; setting a weight draws a continuous line when
        /// there was none.
        /// </summary>
        public dynamic Weight
        {
            get { return Range.Same(_edge.StylesRead().Select(s => (object)Find(Sides[_index](s.Border).Item1, t => t.Item3, Thin))); }
            set
            {
                int weight = Convert.ToInt32(value), lineStyle = Convert.ToInt32(LineStyle ?? None);
                Setters[_index](_edge.Xl.Style.Border, Match(lineStyle == None ? Continuous : lineStyle, weight), null);
            }
        }

        /// <summary>
        /// Colours here carry no tint; src/ sets only 0.
        /// </summary>
        public dynamic TintAndShade { set { } }

        private static int Find(XLBorderStyleValues style, Func<Tuple<XLBorderStyleValues, int, int>, int> pick, int none)
        {
            var found = Styles.FirstOrDefault(t => t.Item1 == style);
            return found == null ? none : pick(found);
        }

        private static XLBorderStyleValues Match(int lineStyle, int weight)
        {
            var found = Styles.FirstOrDefault(t => t.Item2 == lineStyle && t.Item3 == weight) ?? Styles.FirstOrDefault(t => t.Item2 == lineStyle);
            if (found == null)
            {
                throw new ArgumentException("Unknown line style " + lineStyle);
            }
            return found.Item1;
        }

        private static readonly Dictionary<XlBordersIndex, Func<IXLBorder, Tuple<XLBorderStyleValues, XLColor>>> Sides =
            new Dictionary<XlBordersIndex, Func<IXLBorder, Tuple<XLBorderStyleValues, XLColor>>>
            {
                { XlBordersIndex.xlEdgeLeft, b => Tuple.Create(b.LeftBorder, b.LeftBorderColor) },
                { XlBordersIndex.xlEdgeRight, b => Tuple.Create(b.RightBorder, b.RightBorderColor) },
                { XlBordersIndex.xlEdgeTop, b => Tuple.Create(b.TopBorder, b.TopBorderColor) },
                { XlBordersIndex.xlEdgeBottom, b => Tuple.Create(b.BottomBorder, b.BottomBorderColor) }
            };

        /// <summary>
        /// Each sets what it is given (a style, a colour or both) on one side of the edge's cells.
        /// </summary>
        private static readonly Dictionary<XlBordersIndex, Action<IXLBorder, XLBorderStyleValues?, XLColor>> Setters =
            new Dictionary<XlBordersIndex, Action<IXLBorder, XLBorderStyleValues?, XLColor>>
            {
                { XlBordersIndex.xlEdgeLeft, (b, s, c) => { if (s.HasValue) b.LeftBorder = s.Value; if (c != null) b.LeftBorderColor = c; } },
                { XlBordersIndex.xlEdgeRight, (b, s, c) => { if (s.HasValue) b.RightBorder = s.Value; if (c != null) b.RightBorderColor = c; } },
                { XlBordersIndex.xlEdgeTop, (b, s, c) => { if (s.HasValue) b.TopBorder = s.Value; if (c != null) b.TopBorderColor = c; } },
                { XlBordersIndex.xlEdgeBottom, (b, s, c) => { if (s.HasValue) b.BottomBorder = s.Value; if (c != null) b.BottomBorderColor = c; } }
            };
    }
}
