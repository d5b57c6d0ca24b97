// A stand-in for Excel's automation interface, written from the calls in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    // Colours as Excel gives them: OLE numbers (red + green * 256 + blue * 65536) held in a double.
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

    // The font of a range (read from its cells, null where they differ) or of a conditional format.
    public class Font
    {
        private readonly Func<IEnumerable<IXLStyle>> _read;
        private readonly IXLStyle _write;
        private readonly XLWorkbook _workbook;

        internal Font(Func<IEnumerable<IXLStyle>> read, IXLStyle write, XLWorkbook workbook)
        {
            _read = read;
            _write = write;
            _workbook = workbook;
        }

        public dynamic Name { get { return Get(s => s.Font.FontName); } set { _write.Font.FontName = (string)value; } }

        public dynamic Size { get { return Get(s => s.Font.FontSize); } set { _write.Font.FontSize = Convert.ToDouble(value); } }

        public dynamic Bold { get { return Get(s => s.Font.Bold); } set { _write.Font.Bold = Convert.ToBoolean(value); } }

        public dynamic Italic { get { return Get(s => s.Font.Italic); } set { _write.Font.Italic = Convert.ToBoolean(value); } }

        // An automatic (unset) font colour reads as black.
        public dynamic Color
        {
            get { return Get(s => Colors.ToOle(s.Font.FontColor, _workbook, 0)); }
            set { _write.Font.FontColor = Colors.FromOle(value); }
        }

        private object Get(Func<IXLStyle, object> pick)
        {
            return Range.Same(_read().Select(pick));
        }
    }

    // The fill of a range or of a conditional format; no fill reads as white, as in Excel.
    public class Interior
    {
        private readonly Func<IEnumerable<IXLStyle>> _read;
        private readonly IXLStyle _write;
        private readonly XLWorkbook _workbook;

        internal Interior(Func<IEnumerable<IXLStyle>> read, IXLStyle write, XLWorkbook workbook)
        {
            _read = read;
            _write = write;
            _workbook = workbook;
        }

        public object Color
        {
            get
            {
                return Range.Same(_read().Select(s => s.Fill.PatternType == XLFillPatternValues.None
                    ? 16777215.0
                    : Colors.ToOle(s.Fill.BackgroundColor, _workbook, 16777215)));
            }
            set { _write.Fill.BackgroundColor = Colors.FromOle(value); }
        }
    }

    // The borders of a range. Read as a whole, the four outer edges give their common value; for
    // differing edges the colour reads 0 and the line style and weight null, as in Excel.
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

        public dynamic Color { get { return Range.Same(Edges.Select(e => (object)this[e].Color)) ?? 0.0; } }

        public dynamic LineStyle { get { return Range.Same(Edges.Select(e => (object)this[e].LineStyle)); } }

        public dynamic Weight { get { return Range.Same(Edges.Select(e => (object)this[e].Weight)); } }
    }

    // One edge of a range: the left side of its first column, the bottom of its last row and so on.
    // Excel's line style and weight together make one ClosedXML border style.
    public class Border
    {
        private const int None = (int)XlLineStyle.xlLineStyleNone, Continuous = (int)XlLineStyle.xlContinuous;

        // ClosedXML style, Excel line style (xlDash -4115, xlDot -4118, xlDouble -4119, xlDashDot 4,
        // xlDashDotDot 5, xlSlantDashDot 13) and Excel weight (xlHairline 1).
        private static readonly Tuple<XLBorderStyleValues, int, int>[] Styles =
        {
            Tuple.Create(XLBorderStyleValues.Thin, Continuous, (int)XlBorderWeight.xlThin),
            Tuple.Create(XLBorderStyleValues.Medium, Continuous, (int)XlBorderWeight.xlMedium),
            Tuple.Create(XLBorderStyleValues.Thick, Continuous, (int)XlBorderWeight.xlThick),
            Tuple.Create(XLBorderStyleValues.Hair, Continuous, 1),
            Tuple.Create(XLBorderStyleValues.Dashed, -4115, (int)XlBorderWeight.xlThin),
            Tuple.Create(XLBorderStyleValues.MediumDashed, -4115, (int)XlBorderWeight.xlMedium),
            Tuple.Create(XLBorderStyleValues.Dotted, -4118, (int)XlBorderWeight.xlThin),
            Tuple.Create(XLBorderStyleValues.Double, -4119, (int)XlBorderWeight.xlThick),
            Tuple.Create(XLBorderStyleValues.DashDot, 4, (int)XlBorderWeight.xlThin),
            Tuple.Create(XLBorderStyleValues.MediumDashDot, 4, (int)XlBorderWeight.xlMedium),
            Tuple.Create(XLBorderStyleValues.DashDotDot, 5, (int)XlBorderWeight.xlThin),
            Tuple.Create(XLBorderStyleValues.MediumDashDotDot, 5, (int)XlBorderWeight.xlMedium),
            Tuple.Create(XLBorderStyleValues.SlantDashDot, 13, (int)XlBorderWeight.xlMedium)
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
            get { return Range.Same(_edge.StylesRead().Select(s => Colors.ToOle(Side(s.Border).Item2, _edge.Worksheet.Workbook.Xl, 0))); }
            set { Set(null, Colors.FromOle(value)); }
        }

        // A line style without a border reads as xlLineStyleNone; setting one keeps the weight.
        public dynamic LineStyle
        {
            get { return Range.Same(_edge.StylesRead().Select(s => (object)Find(Side(s.Border).Item1, t => t.Item2, None))); }
            set
            {
                int lineStyle = Convert.ToInt32(value), weight = Convert.ToInt32(Weight ?? (int)XlBorderWeight.xlThin);
                Set(lineStyle == None ? XLBorderStyleValues.None : Match(lineStyle, weight), null);
            }
        }

        // An edge without a border weighs xlThin; setting a weight draws a continuous line when
        // there was none.
        public dynamic Weight
        {
            get { return Range.Same(_edge.StylesRead().Select(s => (object)Find(Side(s.Border).Item1, t => t.Item3, (int)XlBorderWeight.xlThin))); }
            set
            {
                int weight = Convert.ToInt32(value), lineStyle = Convert.ToInt32(LineStyle ?? None);
                Set(Match(lineStyle == None ? Continuous : lineStyle, weight), null);
            }
        }

        // Colours here carry no tint, so only 0, the one value src/ sets, can be kept.
        public dynamic TintAndShade
        {
            set
            {
                if (Convert.ToDouble(value) != 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }
        }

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

        private Tuple<XLBorderStyleValues, XLColor> Side(IXLBorder border)
        {
            switch (_index)
            {
                case XlBordersIndex.xlEdgeLeft:
                    return Tuple.Create(border.LeftBorder, border.LeftBorderColor);
                case XlBordersIndex.xlEdgeRight:
                    return Tuple.Create(border.RightBorder, border.RightBorderColor);
                case XlBordersIndex.xlEdgeTop:
                    return Tuple.Create(border.TopBorder, border.TopBorderColor);
                default:
                    return Tuple.Create(border.BottomBorder, border.BottomBorderColor);
            }
        }

        private void Set(XLBorderStyleValues? style, XLColor color)
        {
            var border = _edge.Xl.Style.Border;
            if (style.HasValue)
            {
                var value = style.Value;
                if (_index == XlBordersIndex.xlEdgeLeft)
                    border.LeftBorder = value;
                else if (_index == XlBordersIndex.xlEdgeRight)
                    border.RightBorder = value;
                else if (_index == XlBordersIndex.xlEdgeTop)
                    border.TopBorder = value;
                else
                    border.BottomBorder = value;
            }
            if (color != null)
            {
                if (_index == XlBordersIndex.xlEdgeLeft)
                    border.LeftBorderColor = color;
                else if (_index == XlBordersIndex.xlEdgeRight)
                    border.RightBorderColor = color;
                else if (_index == XlBordersIndex.xlEdgeTop)
                    border.TopBorderColor = color;
                else
                    border.BottomBorderColor = color;
            }
        }
    }
}
