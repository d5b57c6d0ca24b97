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

    /// <summary>
    /// In the order of ClosedXML's XLCFOperator, so each casts to the one of the same place.
    /// </summary>
    public enum OperatorType { Equal, NotEqual, GreaterThan, LessThan, GreaterOrEqual, LessOrEqual }

    /// <summary>
    /// In the order of ClosedXML's XLCFContentType, so each casts to the one of the same place.
    /// </summary>
    public enum FormatConditionValueType { Number, Percent, Formula, Percentile, Min, Max }

    /// <summary>
    /// Named as ClosedXML's icon set styles.
    /// </summary>
    public enum IconSetType { ThreeArrows, ThreeArrowsGray, ThreeFlags, ThreeTrafficLights1, ThreeTrafficLights2, ThreeSigns, ThreeSymbols, ThreeSymbols2, FiveArrows, FiveArrowsGray, FiveRating, FiveQuarters }

    /// <summary>
    /// A threshold of a colour scale or icon set: its kind and value.
    /// </summary>
    public class ConditionalFormattingValue
    {
        public FormatConditionValueType Type { get; set; }
        public object Value { get; set; }
        public bool IsGTE { get; set; } = true;

        internal string Text => Convert.ToString(Value ?? 0, CultureInfo.InvariantCulture);

        internal void Read(IXLConditionalFormat format, int key)
        {
            double number;
            XLFormula value;
            var text = format.Values.TryGetValue(key, out value) ? value.Value : "0";
            Type = (FormatConditionValueType)format.ContentTypes[key];
            Value = double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : text;
            IsGTE = !format.IconSetOperators.ContainsKey(key) || format.IconSetOperators[key] == XLCFIconSetOperator.EqualOrGreaterThan;
        }
    }

    public class ColorScale
    {
        public bool Is3ColorScale { set { } }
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
    /// Cfvos holds one threshold per icon, the first icon's minimum first. Changing the set's type
    /// resets them to equal percent steps from 0.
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
                Cfvos.AddRange(Enumerable.Range(0, icons).Select(i => new ConditionalFormattingValue { Type = FormatConditionValueType.Percent, Value = (double)(100 * i / icons) }));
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

        /// <summary>
        /// A rule of a kind not modelled here, as ClosedXML loaded it; it is written back as it is
        /// but for its areas.
        /// </summary>
        internal IXLConditionalFormat Xl { get; private set; }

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
            if (Type == FormatConditionType.CellValue)
            {
                var formula = Formula1 ?? "0";
                double number;
                if (!double.TryParse(formula, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && !formula.StartsWith("="))
                {
                    formula = "\"" + formula.Replace("\"", "\"\"") + "\"";
                }
                var when = new Func<string, IXLStyle>[] { format.WhenEquals, format.WhenNotEquals, format.WhenGreaterThan, format.WhenLessThan, format.WhenEqualOrGreaterThan, format.WhenEqualOrLessThan };
                var style = when[(int)Operator](formula);
                style.Font.Bold = Style.Font.IsBold;
                style.Font.Italic = Style.Font.IsItalic;
                if (!Style.Font.Color.IsEmpty) style.Font.FontColor = XLColor.FromColor(Style.Font.Color);
                if (Style.Font.Name != null) style.Font.FontName = Style.Font.Name;
                if (Style.Font.DoubleSize > 0) style.Font.FontSize = Style.Font.DoubleSize;
                if (!Style.BackgroundColor.IsEmpty) style.Fill.BackgroundColor = XLColor.FromColor(Style.BackgroundColor);
            }
            else if (Type == FormatConditionType.DataBar)
            {
                format.DataBar(XLColor.FromColor(DataBar.Color), false).LowestValue().HighestValue();
            }
            else if (Type == FormatConditionType.ColorScale)
            {
                ConditionalFormattingValue min = ColorScale.MinCfvo, max = ColorScale.MaxCfvo;
                format.ColorScale().Minimum((XLCFContentType)min.Type, min.Text, XLColor.FromColor(ColorScale.MinColor)).Maximum((XLCFContentType)max.Type, max.Text, XLColor.FromColor(ColorScale.MaxColor));
            }
            else
            {
                var set = format.IconSet((XLIconSetStyle)Enum.Parse(typeof(XLIconSetStyle), IconSet.Type.ToString()), false, !IconSet.ShowValue);
                foreach (var cfvo in IconSet.Cfvos)
                {
                    set.AddValue(cfvo.IsGTE ? XLCFIconSetOperator.EqualOrGreaterThan : XLCFIconSetOperator.GreaterThan, cfvo.Text, (XLCFContentType)cfvo.Type);
                }
            }
        }

        /// <summary>
        /// Reads a rule ClosedXML loaded; one of a kind other than the four here is only carried.
        /// </summary>
        internal static FormatCondition FromXl(IXLConditionalFormat format, int priority)
        {
            FormatCondition condition;
            IconSetType iconSet;
            switch (format.ConditionalFormatType)
            {
                case XLConditionalFormatType.CellIs when format.Operator <= XLCFOperator.EqualOrLessThan:
                    condition = new FormatCondition(FormatConditionType.CellValue, priority) { Operator = (OperatorType)format.Operator };
                    // ClosedXML reads every value as formula text: a number, a quoted string, or a formula.
                    double number;
                    var text = format.Values[1].Value;
                    condition.Formula1 = text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\"") ? text.Substring(1, text.Length - 2).Replace("\"\"", "\"")
                        : double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? text : "=" + text;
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
                    condition.ColorScale.MinCfvo.Read(format, 1);
                    condition.ColorScale.MaxCfvo.Read(format, last);
                    condition.ColorScale.MinColor = Style.ToColor(format.Colors[1]);
                    condition.ColorScale.MaxColor = Style.ToColor(format.Colors[last]);
                    break;
                case XLConditionalFormatType.IconSet:
                    if (!Enum.TryParse(format.IconSetStyle.ToString(), out iconSet))
                    {
                        goto default;
                    }
                    condition = new FormatCondition(FormatConditionType.IconSet, priority);
                    condition.IconSet.Type = iconSet;
                    condition.IconSet.ShowValue = !format.ShowIconOnly;
                    for (int i = 0; i < condition.IconSet.Cfvos.Count && i + 1 <= format.ContentTypes.Count; i++)
                    {
                        condition.IconSet.Cfvos[i].Read(format, i + 1);
                    }
                    break;
                default:
                    return new FormatCondition(FormatConditionType.CellValue, priority) { Xl = format };
            }
            condition.StopIfTrue = format.StopIfTrue;
            return condition;
        }
    }

    /// <summary>
    /// One block of conditional formatting: the rules and the areas they cover.
    /// </summary>
    public class FormatConditionCollection
    {
        private readonly ConditionalFormattingCollection _owner;

        internal FormatConditionCollection(ConditionalFormattingCollection owner)
        {
            _owner = owner;
        }

        internal List<CellArea> Areas { get; } = new List<CellArea>();

        internal List<FormatCondition> Conditions { get; } = new List<FormatCondition>();

        /// <summary>
        /// Rules of kinds not modelled here: written back, but neither counted nor listed.
        /// </summary>
        internal List<FormatCondition> Carried { get; } = new List<FormatCondition>();

        public int Count => Conditions.Count;

        public FormatCondition this[int index] => Conditions[index];

        public int AddArea(CellArea area)
        {
            Areas.Add(area);
            return Areas.Count - 1;
        }

        public CellArea GetCellArea(int index) => Areas[index];

        /// <summary>
        /// A new rule comes last in priority on its sheet; returns its index in this block.
        /// </summary>
        public int AddCondition(FormatConditionType type)
        {
            Conditions.Add(new FormatCondition(type, _owner.Blocks.Sum(b => b.Count + b.Carried.Count) + 1));
            return Conditions.Count - 1;
        }
    }

    /// <summary>
    /// The conditional formats of a sheet, kept here and written into ClosedXML's sheet as the
    /// workbook is saved, in priority order; a carried rule is put back with only its areas set.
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
                var block = new FormatConditionCollection(this);
                block.Areas.AddRange(format.Ranges.Select(r => CellArea.FromXl(r.RangeAddress)));
                (condition.Xl == null ? block.Conditions : block.Carried).Add(condition);
                Blocks.Add(block);
            }
        }

        public FormatConditionCollection this[int index] => Blocks[index];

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
            var rules = Blocks.SelectMany(b => b.Conditions.Concat(b.Carried).Select(c => new { Block = b, Condition = c })).OrderBy(r => r.Condition.Priority).ThenByDescending(r => r.Condition.Stamp).ToList();
            foreach (var rule in rules.Where(r => r.Block.Areas.Count > 0))
            {
                var ranges = rule.Block.Areas.Select(a => a.ToXl(sheet)).ToList();
                if (rule.Condition.Xl != null)
                {
                    // ClosedXML saves rules by the priority each was loaded or last saved with, new
                    // ones first; a copy made through another workbook is new, so it keeps its place.
                    rule.Condition.Xl.Ranges.RemoveAll();
                    ranges.ForEach(r => rule.Condition.Xl.Ranges.Add(r));
                    using (var scratch = new XLWorkbook())
                    {
                        rule.Condition.Xl.CopyTo(scratch.AddWorksheet()).CopyTo(sheet);
                    }
                    continue;
                }
                var format = ranges[0].AddConditionalFormat();
                foreach (var range in ranges.Skip(1))
                {
                    format.Ranges.Add(range);
                }
                rule.Condition.WriteTo(format);
            }
        }

        public IEnumerator<FormatConditionCollection> GetEnumerator() => Blocks.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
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
