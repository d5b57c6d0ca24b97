// Stand-in for Aspose.Cells written from the calls in src/: conditional formats and data validation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum FormatConditionType { CellValue, DataBar, ColorScale, IconSet }

    public enum OperatorType { Equal, NotEqual, GreaterThan, GreaterOrEqual, LessThan, LessOrEqual }

    public enum FormatConditionValueType { Number, Percent, Percentile, Formula, Min, Max }

    public enum IconSetType { ThreeArrows, ThreeArrowsGray, ThreeFlags, ThreeTrafficLights1, ThreeTrafficLights2, ThreeSigns, ThreeSymbols, ThreeSymbols2, FiveArrows, FiveArrowsGray, FiveRating, FiveQuarters }

    /// <summary>
    /// A threshold of a colour scale or icon set: a number, percent, ... and its value.
    /// </summary>
    public class ConditionalFormattingValue
    {
        public FormatConditionValueType Type { get; set; }
        public object Value { get; set; }
        public bool IsGTE { get; set; } = true;

        internal XLCFContentType XlType
        {
            get { return Type == FormatConditionValueType.Min ? XLCFContentType.Minimum : Type == FormatConditionValueType.Max ? XLCFContentType.Maximum : (XLCFContentType)Enum.Parse(typeof(XLCFContentType), Type.ToString()); }
        }

        internal string Text
        {
            get { return Convert.ToString(Value ?? 0, CultureInfo.InvariantCulture); }
        }

        internal static ConditionalFormattingValue FromXl(XLCFContentType type, XLFormula value)
        {
            double number;
            var text = value == null ? "0" : value.Value;
            return new ConditionalFormattingValue
            {
                Type = type == XLCFContentType.Minimum ? FormatConditionValueType.Min : type == XLCFContentType.Maximum ? FormatConditionValueType.Max : (FormatConditionValueType)Enum.Parse(typeof(FormatConditionValueType), type.ToString()),
                Value = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : text,
            };
        }
    }

    public class ColorScale
    {
        public bool Is3ColorScale { get; set; }
        public ConditionalFormattingValue MinCfvo { get; } = new ConditionalFormattingValue { Type = FormatConditionValueType.Min };
        public ConditionalFormattingValue MaxCfvo { get; } = new ConditionalFormattingValue { Type = FormatConditionValueType.Max };
        public Color MinColor { get; set; } = Color.FromArgb(0xF8, 0x69, 0x6B);
        public Color MaxColor { get; set; } = Color.FromArgb(0x63, 0xBE, 0x7B);
    }

    public class DataBar
    {
        public Color Color { get; set; } = Color.FromArgb(0x63, 0x8E, 0xC6);
    }

    /// <summary>
    /// Cfvos holds the thresholds of the second and later icons; the first icon takes the rest.
    /// Changing the set's type resets them to equal percent steps.
    /// </summary>
    public class IconSet
    {
        private IconSetType _type;

        public IconSet()
        {
            Type = IconSetType.ThreeArrows;
        }

        public bool ShowValue { get; set; } = true;

        public List<ConditionalFormattingValue> Cfvos { get; } = new List<ConditionalFormattingValue>();

        public IconSetType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                int icons = value.ToString().StartsWith("Five") ? 5 : 3;
                Cfvos.Clear();
                Cfvos.AddRange(Enumerable.Range(1, icons - 1).Select(i => new ConditionalFormattingValue { Type = FormatConditionValueType.Percent, Value = (double)(100 * i / icons) }));
            }
        }
    }

    public class FormatCondition
    {
        internal FormatCondition(FormatConditionType type, int priority)
        {
            Type = type;
            _priority = priority;
        }

        private static int _stamp;
        private int _priority;

        public FormatConditionType Type { get; }

        /// <summary>
        /// Among rules of the same priority, the one whose priority was set last comes first.
        /// </summary>
        public int Priority
        {
            get { return _priority; }
            set
            {
                _priority = value;
                Stamp = ++_stamp;
            }
        }

        internal int Stamp { get; private set; }
        public bool StopIfTrue { get; set; }
        public OperatorType Operator { get; set; }
        public string Formula1 { get; set; }

        /// <summary>
        /// The font and fill (BackgroundColor) shown where a cell-value rule holds; parts left
        /// unset are not written.
        /// </summary>
        public Style Style { get; } = new Style();
        public ColorScale ColorScale { get; } = new ColorScale();
        public DataBar DataBar { get; } = new DataBar();
        public IconSet IconSet { get; } = new IconSet();

        internal void WriteTo(IXLConditionalFormat format)
        {
            format.SetStopIfTrue(StopIfTrue);
            switch (Type)
            {
                case FormatConditionType.CellValue:
                    var style = When(format, Operator, Formula1 ?? "0");
                    style.Font.Bold = Style.Font.IsBold;
                    style.Font.Italic = Style.Font.IsItalic;
                    if (!Style.Font.Color.IsEmpty) style.Font.FontColor = XLColor.FromColor(Style.Font.Color);
                    if (Style.Font.Name != null) style.Font.FontName = Style.Font.Name;
                    if (Style.Font.DoubleSize > 0) style.Font.FontSize = Style.Font.DoubleSize;
                    if (!Style.BackgroundColor.IsEmpty) style.Fill.BackgroundColor = XLColor.FromColor(Style.BackgroundColor);
                    break;
                case FormatConditionType.DataBar:
                    format.DataBar(XLColor.FromColor(DataBar.Color), false).LowestValue().HighestValue();
                    break;
                case FormatConditionType.ColorScale:
                    var min = ColorScale.MinCfvo;
                    var max = ColorScale.MaxCfvo;
                    format.ColorScale().Minimum(min.XlType, min.Text, XLColor.FromColor(ColorScale.MinColor)).Maximum(max.XlType, max.Text, XLColor.FromColor(ColorScale.MaxColor));
                    break;
                default:
                    var set = format.IconSet((XLIconSetStyle)Enum.Parse(typeof(XLIconSetStyle), IconSet.Type.ToString()), false, !IconSet.ShowValue);
                    set.AddValue(XLCFIconSetOperator.EqualOrGreaterThan, "0", XLCFContentType.Percent);
                    foreach (var cfvo in IconSet.Cfvos)
                    {
                        set.AddValue(cfvo.IsGTE ? XLCFIconSetOperator.EqualOrGreaterThan : XLCFIconSetOperator.GreaterThan, cfvo.Text, cfvo.XlType);
                    }
                    break;
            }
        }

        private static IXLStyle When(IXLConditionalFormat format, OperatorType type, string formula)
        {
            double number;
            if (double.TryParse(formula, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                formula = number.ToString("R", CultureInfo.InvariantCulture);
            }
            else if (!formula.StartsWith("="))
            {
                formula = "\"" + formula.Replace("\"", "\"\"") + "\"";
            }
            switch (type)
            {
                case OperatorType.NotEqual: return format.WhenNotEquals(formula);
                case OperatorType.GreaterThan: return format.WhenGreaterThan(formula);
                case OperatorType.GreaterOrEqual: return format.WhenEqualOrGreaterThan(formula);
                case OperatorType.LessThan: return format.WhenLessThan(formula);
                case OperatorType.LessOrEqual: return format.WhenEqualOrLessThan(formula);
                default: return format.WhenEquals(formula);
            }
        }

        /// <summary>
        /// Reads a rule ClosedXML loaded; kinds other than the four here give null.
        /// </summary>
        internal static FormatCondition FromXl(IXLConditionalFormat format, int priority)
        {
            FormatCondition condition;
            switch (format.ConditionalFormatType)
            {
                case XLConditionalFormatType.CellIs:
                    condition = new FormatCondition(FormatConditionType.CellValue, priority);
                    var op = format.Operator.ToString().Replace("EqualOr", "") + (format.Operator.ToString().StartsWith("EqualOr") ? "OrEqual" : "");
                    OperatorType parsed;
                    condition.Operator = Enum.TryParse(op, out parsed) ? parsed : OperatorType.Equal;
                    condition.Formula1 = format.Values[1].Value.Trim('"');
                    condition.Style.Font.IsBold = format.Style.Font.Bold;
                    condition.Style.Font.IsItalic = format.Style.Font.Italic;
                    condition.Style.Font.Color = Style.ToColor(format.Style.Font.FontColor);
                    condition.Style.BackgroundColor = Style.ToColor(format.Style.Fill.BackgroundColor);
                    break;
                case XLConditionalFormatType.DataBar:
                    condition = new FormatCondition(FormatConditionType.DataBar, priority);
                    condition.DataBar.Color = Style.ToColor(format.Colors[1]);
                    break;
                case XLConditionalFormatType.ColorScale:
                    condition = new FormatCondition(FormatConditionType.ColorScale, priority);
                    int last = format.ContentTypes.Count;
                    Copy(ConditionalFormattingValue.FromXl(format.ContentTypes[1], Get(format.Values, 1)), condition.ColorScale.MinCfvo);
                    Copy(ConditionalFormattingValue.FromXl(format.ContentTypes[last], Get(format.Values, last)), condition.ColorScale.MaxCfvo);
                    condition.ColorScale.MinColor = Style.ToColor(format.Colors[1]);
                    condition.ColorScale.MaxColor = Style.ToColor(format.Colors[last]);
                    condition.ColorScale.Is3ColorScale = last == 3;
                    break;
                case XLConditionalFormatType.IconSet:
                    IconSetType type;
                    if (!Enum.TryParse(format.IconSetStyle.ToString(), out type))
                    {
                        return null;
                    }
                    condition = new FormatCondition(FormatConditionType.IconSet, priority);
                    condition.IconSet.Type = type;
                    condition.IconSet.ShowValue = !format.ShowIconOnly;
                    for (int i = 0; i < condition.IconSet.Cfvos.Count && i + 2 <= format.ContentTypes.Count; i++)
                    {
                        var cfvo = ConditionalFormattingValue.FromXl(format.ContentTypes[i + 2], Get(format.Values, i + 2));
                        cfvo.IsGTE = format.IconSetOperators[i + 2] == XLCFIconSetOperator.EqualOrGreaterThan;
                        condition.IconSet.Cfvos[i] = cfvo;
                    }
                    break;
                default:
                    return null;
            }
            condition.StopIfTrue = format.StopIfTrue;
            return condition;
        }

        private static XLFormula Get(XLDictionary<XLFormula> values, int key)
        {
            XLFormula value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        private static void Copy(ConditionalFormattingValue from, ConditionalFormattingValue to)
        {
            to.Type = from.Type;
            to.Value = from.Value;
        }
    }

    /// <summary>
    /// One block of conditional formatting: the rules and the areas they cover.
    /// </summary>
    public class FormatConditionCollection
    {
        private readonly ConditionalFormattingCollection _owner;
        private readonly List<FormatCondition> _conditions = new List<FormatCondition>();

        internal FormatConditionCollection(ConditionalFormattingCollection owner)
        {
            _owner = owner;
        }

        internal List<CellArea> Areas { get; } = new List<CellArea>();

        internal List<FormatCondition> Conditions
        {
            get { return _conditions; }
        }

        public int Count
        {
            get { return _conditions.Count; }
        }

        public FormatCondition this[int index]
        {
            get { return _conditions[index]; }
        }

        public int AddArea(CellArea area)
        {
            Areas.Add(area);
            return Areas.Count - 1;
        }

        public CellArea GetCellArea(int index)
        {
            return Areas[index];
        }

        /// <summary>
        /// A new rule comes last in priority on its sheet; returns its index in this block.
        /// </summary>
        public int AddCondition(FormatConditionType type)
        {
            _conditions.Add(new FormatCondition(type, _owner.Blocks.Sum(b => b.Count) + 1));
            return _conditions.Count - 1;
        }
    }

    /// <summary>
    /// The conditional formats of a sheet, kept here and written into ClosedXML's sheet as the
    /// workbook is saved, in priority order.
    /// </summary>
    public class ConditionalFormattingCollection : IEnumerable<FormatConditionCollection>
    {
        internal List<FormatConditionCollection> Blocks { get; } = new List<FormatConditionCollection>();

        internal ConditionalFormattingCollection(Worksheet sheet)
        {
            int priority = 0;
            foreach (var format in sheet.Xl.ConditionalFormats)
            {
                var condition = FormatCondition.FromXl(format, ++priority);
                if (condition != null)
                {
                    var block = new FormatConditionCollection(this);
                    block.Areas.AddRange(format.Ranges.Select(r => CellArea.FromXl(r.RangeAddress)));
                    block.Conditions.Add(condition);
                    Blocks.Add(block);
                }
            }
        }

        public FormatConditionCollection this[int index]
        {
            get { return Blocks[index]; }
        }

        public int Add()
        {
            Blocks.Add(new FormatConditionCollection(this));
            return Blocks.Count - 1;
        }

        /// <summary>
        /// Takes the area out of every block; a block left with no area goes.
        /// </summary>
        public void RemoveArea(int startRow, int startColumn, int totalRows, int totalColumns)
        {
            var cut = new CellArea { StartRow = startRow, StartColumn = startColumn, EndRow = startRow + totalRows - 1, EndColumn = startColumn + totalColumns - 1 };
            foreach (var block in Blocks)
            {
                var rest = block.Areas.SelectMany(a => a.Subtract(cut)).ToList();
                block.Areas.Clear();
                block.Areas.AddRange(rest);
            }
            Blocks.RemoveAll(b => b.Areas.Count == 0);
        }

        internal void WriteTo(IXLWorksheet sheet)
        {
            sheet.ConditionalFormats.RemoveAll();
            var rules = Blocks.SelectMany(b => b.Conditions.Select(c => new { Block = b, Condition = c })).OrderBy(r => r.Condition.Priority).ThenByDescending(r => r.Condition.Stamp).ToList();
            foreach (var rule in rules.Where(r => r.Block.Areas.Count > 0))
            {
                var ranges = rule.Block.Areas.Select(a => a.ToXl(sheet)).ToList();
                var format = ranges[0].AddConditionalFormat();
                foreach (var range in ranges.Skip(1))
                {
                    format.Ranges.Add(range);
                }
                rule.Condition.WriteTo(format);
            }
        }

        public IEnumerator<FormatConditionCollection> GetEnumerator()
        {
            return Blocks.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The data validation of a sheet, held by ClosedXML.
    /// </summary>
    public class ValidationCollection
    {
        private readonly Worksheet _sheet;

        internal ValidationCollection(Worksheet sheet)
        {
            _sheet = sheet;
        }

        /// <summary>
        /// Takes the area out of every validation; the parts of its ranges outside the area stay.
        /// </summary>
        public void RemoveArea(CellArea area)
        {
            foreach (var validation in _sheet.Xl.DataValidations.ToList())
            {
                foreach (var range in validation.Ranges.ToList())
                {
                    var current = CellArea.FromXl(range.RangeAddress);
                    if (current.Intersects(area))
                    {
                        validation.RemoveRange(range);
                        validation.AddRanges(current.Subtract(area).Select(a => a.ToXl(_sheet.Xl)));
                    }
                }
            }
            _sheet.Xl.DataValidations.Delete(v => !v.Ranges.Any());
        }
    }
}
