// A stand-in for Excel's automation interface, written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;
using Comparison = System.Func<ClosedXML.Excel.IXLConditionalFormat, string, ClosedXML.Excel.IXLStyle>;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The conditional formats that touch a range, kept in the sheet's ClosedXML conditional formats.
    /// Their order there is their priority: the first one is evaluated first.
    /// </summary>
    public class FormatConditions : IEnumerable
    {
        private readonly Range _range;

        internal FormatConditions(Range range)
        {
            _range = range;
        }

        private static readonly Dictionary<XlFormatConditionOperator, Comparison> Comparisons =
            new Dictionary<XlFormatConditionOperator, Comparison>
            {
                { XlFormatConditionOperator.xlEqual, (c, f) => c.WhenEquals(f) },
                { XlFormatConditionOperator.xlGreater, (c, f) => c.WhenGreaterThan(f) },
                { XlFormatConditionOperator.xlGreaterEqual, (c, f) => c.WhenEqualOrGreaterThan(f) },
                { XlFormatConditionOperator.xlLess, (c, f) => c.WhenLessThan(f) },
                { XlFormatConditionOperator.xlLessEqual, (c, f) => c.WhenEqualOrLessThan(f) }
            };

        /// <summary>
        /// A cell-value rule comparing each cell with Formula1: a number, or a formula as text (its '=' optional).
        /// </summary>
        public FormatCondition Add(XlFormatConditionType Type, object Operator, object Formula1, object Formula2,
            object String, object TextOperator, object DateOperator, object ScopeType)
        {
            Comparison when;
            if (Type != XlFormatConditionType.xlCellValue || !Comparisons.TryGetValue((XlFormatConditionOperator)Convert.ToInt32(Operator), out when))
            {
                throw new ArgumentException("Only cell-value conditions with =, >, >=, < or <= can be added.");
            }
            var condition = _range.Xl.AddConditionalFormat();
            when(condition, "=" + (Formula1 as string ?? Convert.ToString(Formula1, CultureInfo.InvariantCulture)).TrimStart('='));
            return new FormatCondition(_range.Worksheet, condition);
        }

        /// <summary>
        /// A data bar from the lowest to the highest value, in Excel's blue.
        /// </summary>
        public Databar AddDatabar()
        {
            var condition = _range.Xl.AddConditionalFormat();
            condition.DataBar(XLColor.FromArgb(99, 142, 198), false).LowestValue().HighestValue();
            return new Databar(_range.Worksheet, condition);
        }

        /// <summary>
        /// A two-colour scale (the only kind src/ asks for) from the lowest value, red, to the highest, green.
        /// </summary>
        public ColorScale AddColorScale(int ColorScaleType)
        {
            var condition = _range.Xl.AddConditionalFormat();
            condition.ColorScale().LowestValue(XLColor.FromArgb(248, 105, 107)).HighestValue(XLColor.FromArgb(99, 190, 123));
            return new ColorScale(_range.Worksheet, condition);
        }

        /// <summary>
        /// Three traffic lights, at 0, 33 and 67 percent.
        /// </summary>
        public IconSetCondition AddIconSetCondition()
        {
            var condition = _range.Xl.AddConditionalFormat();
            IconSetCondition.Thresholds(condition.IconSet(XLIconSetStyle.ThreeTrafficLights1, false, false), 3);
            return new IconSetCondition(_range.Worksheet, condition);
        }

        /// <summary>
        /// Removes conditional formatting from the range's cells.
        /// </summary>
        public void Delete()
        {
            _range.Xl.Clear(XLClearOptions.ConditionalFormats);
        }

        public IEnumerator GetEnumerator()
        {
            var xl = _range.Xl;
            return _range.Worksheet.Xl.ConditionalFormats
                .Where(c => c.Ranges.Any(r => r.Intersects(xl)))
                .Select(c => Wrap(_range.Worksheet, c))
                .ToList()
                .GetEnumerator();
        }

        private static ConditionBase Wrap(Worksheet sheet, IXLConditionalFormat condition)
        {
            switch (condition.ConditionalFormatType)
            {
                case XLConditionalFormatType.DataBar:
                    return new Databar(sheet, condition);
                case XLConditionalFormatType.ColorScale:
                    return new ColorScale(sheet, condition);
                case XLConditionalFormatType.IconSet:
                    return new IconSetCondition(sheet, condition);
                default:
                    return new FormatCondition(sheet, condition);
            }
        }
    }

    /// <summary>
    /// What every kind of conditional format has: its range, type and priority.
    /// </summary>
    public abstract class ConditionBase
    {
        /// <summary>
        /// Excel's XlFormatConditionType numbers for ClosedXML's types, in ClosedXML's order.
        /// </summary>
        private static readonly int[] Types = { 2, 1, 3, 4, 6, 5, 8, 8, 9, 9, 9, 9, 10, 13, 16, 17, 11, 12 };

        internal readonly Worksheet Sheet;
        internal IXLConditionalFormat Xl;

        internal ConditionBase(Worksheet sheet, IXLConditionalFormat xl)
        {
            Sheet = sheet;
            Xl = xl;
        }

        public Range AppliesTo { get { return Sheet.Workbook.RangeOf(Xl.Range); } }

        public int Type { get { return Types[(int)Xl.ConditionalFormatType]; } }

        /// <summary>
        /// 1 for the rule evaluated first among the sheet's conditional formats.
        /// </summary>
        public int Priority { get { return Sheet.Xl.ConditionalFormats.ToList().IndexOf(Xl) + 1; } }

        public void SetFirstPriority()
        {
            Place(Xl, true);
        }

        /// <summary>
        /// Puts a rule in this one's place (or first) among the sheet's conditional formats.
        /// </summary>
        internal void Place(IXLConditionalFormat replacement, bool first)
        {
            var formats = Sheet.Xl.ConditionalFormats;
            var index = first ? 0 : formats.ToList().IndexOf(Xl);
            var order = formats.Where(c => c != Xl && c != replacement).ToList();
            order.Insert(index, replacement);
            formats.RemoveAll();
            order.ForEach(formats.Add);
            Xl = replacement;
        }
    }

    /// <summary>
    /// A rule that formats cells by a comparison or a formula, with its own font and fill.
    /// </summary>
    public class FormatCondition : ConditionBase
    {
        /// <summary>
        /// Excel's XlFormatConditionOperator numbers for ClosedXML's operators, in ClosedXML's order.
        /// </summary>
        private static readonly int[] Operators = { 3, 4, 5, 6, 7, 8, 1, 2, 0, 0, 0, 0 };

        internal FormatCondition(Worksheet sheet, IXLConditionalFormat xl)
            : base(sheet, xl)
        {
        }

        /// <summary>
        /// The first formula with its '='; a number is written in the current culture, as Excel
        /// shows it to its user ("=1,5" in German).
        /// </summary>
        public string Formula1
        {
            get
            {
                XLFormula formula;
                double number;
                var text = Xl.Values.TryGetValue(1, out formula) && formula != null ? formula.Value.TrimStart('=') : string.Empty;
                return "=" + (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                    ? number.ToString(CultureInfo.CurrentCulture)
                    : text);
            }
        }

        public int Operator { get { return Operators[(int)Xl.Operator]; } }

        public Font Font { get { return new Font(() => new[] { Xl.Style }, Xl.Style, Sheet.Workbook.Xl); } }

        public Interior Interior { get { return new Interior(() => new[] { Xl.Style }, Xl.Style, Sheet.Workbook.Xl); } }
    }

    public class Databar : ConditionBase
    {
        internal Databar(Worksheet sheet, IXLConditionalFormat xl)
            : base(sheet, xl)
        {
        }

        public FormatColor BarColor { get { return new FormatColor(this, 1); } }
    }

    public class ColorScale : ConditionBase
    {
        internal ColorScale(Worksheet sheet, IXLConditionalFormat xl)
            : base(sheet, xl)
        {
        }

        public Criteria<ColorScaleCriterion> ColorScaleCriteria { get { return new Criteria<ColorScaleCriterion>(i => new ColorScaleCriterion(this, i)); } }
    }

    /// <summary>
    /// The points of a colour scale or the thresholds of an icon set, 1-based from the lowest.
    /// </summary>
    public class Criteria<T>
    {
        private readonly Func<int, T> _make;

        internal Criteria(Func<int, T> make)
        {
            _make = make;
        }

        public T this[int Index] { get { return _make(Index); } }
    }

    /// <summary>
    /// One point of a colour scale or threshold of an icon set: how its value is read, and the value.
    /// </summary>
    public abstract class Criterion
    {
        /// <summary>
        /// Excel's XlConditionValueTypes numbers for ClosedXML's content types, in ClosedXML's order.
        /// </summary>
        private static readonly int[] Types = { 0, 3, 4, 5, 1, 2 };

        internal readonly ConditionBase Owner;
        internal readonly int Index;

        internal Criterion(ConditionBase owner, int index)
        {
            Owner = owner;
            Index = index;
        }

        public XlConditionValueTypes Type
        {
            get { return (XlConditionValueTypes)Types[(int)Owner.Xl.ContentTypes[Index]]; }
            set { Owner.Xl.ContentTypes[Index] = (XLCFContentType)Array.IndexOf(Types, (int)value); }
        }

        /// <summary>
        /// The number; 0 for the lowest or highest value, which have none.
        /// </summary>
        public double Value
        {
            get
            {
                XLFormula formula;
                double number;
                return Owner.Xl.Values.TryGetValue(Index, out formula) && formula != null
                    && double.TryParse(formula.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0;
            }
            set { Owner.Xl.Values[Index] = new XLFormula(value); }
        }
    }

    public class ColorScaleCriterion : Criterion
    {
        internal ColorScaleCriterion(ColorScale owner, int index)
            : base(owner, index)
        {
        }

        public FormatColor FormatColor { get { return new FormatColor(Owner, Index); } }
    }

    public class FormatColor
    {
        private readonly ConditionBase _owner;
        private readonly int _index;

        internal FormatColor(ConditionBase owner, int index)
        {
            _owner = owner;
            _index = index;
        }

        public dynamic Color
        {
            get
            {
                XLColor color;
                return Colors.ToOle(_owner.Xl.Colors.TryGetValue(_index, out color) ? color : null, _owner.Sheet.Workbook.Xl, 0);
            }
            set { _owner.Xl.Colors[_index] = Colors.FromOle(value); }
        }
    }

    /// <summary>
    /// An icon set rule. ClosedXML fixes an icon set's style and icon-only flag when it is made, so
    /// changing either makes the rule anew in the same place.
    /// </summary>
    public class IconSetCondition : ConditionBase
    {
        internal IconSetCondition(Worksheet sheet, IXLConditionalFormat xl)
            : base(sheet, xl)
        {
        }

        public bool ShowIconOnly { get { return Xl.ShowIconOnly; } set { Remake(Xl.IconSetStyle, value, true); } }

        /// <summary>
        /// Setting another set resets the thresholds to even percents for its number of icons.
        /// </summary>
        public IconSet IconSet
        {
            get { return new IconSet((int)Xl.IconSetStyle + 1); }
            set { Remake((XLIconSetStyle)(value.Id - 1), Xl.ShowIconOnly, false); }
        }

        public Criteria<IconCriterion> IconCriteria { get { return new Criteria<IconCriterion>(i => new IconCriterion(this, i)); } }

        internal static void Thresholds(IXLCFIconSet set, int count)
        {
            for (var i = 0; i < count; i++)
            {
                set.AddValue(XLCFIconSetOperator.EqualOrGreaterThan, Math.Round(i * 100.0 / count), XLCFContentType.Percent);
            }
        }

        private void Remake(XLIconSetStyle style, bool showIconOnly, bool keepCriteria)
        {
            var made = Xl.Range.AddConditionalFormat();
            var set = made.IconSet(style, Xl.ReverseIconOrder, showIconOnly);
            if (keepCriteria)
            {
                foreach (var key in Xl.Values.Keys.OrderBy(k => k))
                {
                    set.AddValue(Xl.IconSetOperators[key], Xl.Values[key].Value, Xl.ContentTypes[key]);
                }
            }
            else
            {
                Thresholds(set, style <= XLIconSetStyle.ThreeSymbols2 ? 3 : style <= XLIconSetStyle.FourTrafficLights ? 4 : 5);
            }
            Place(made, false);
        }
    }

    public class IconCriterion : Criterion
    {
        internal IconCriterion(IconSetCondition owner, int index)
            : base(owner, index)
        {
        }

        /// <summary>
        /// xlGreaterEqual or xlGreater, the two comparisons an icon threshold can make.
        /// </summary>
        public int Operator
        {
            get { return (int)(Owner.Xl.IconSetOperators[Index] == XLCFIconSetOperator.GreaterThan ? XlFormatConditionOperator.xlGreater : XlFormatConditionOperator.xlGreaterEqual); }
            set
            {
                if (value != (int)XlFormatConditionOperator.xlGreater && value != (int)XlFormatConditionOperator.xlGreaterEqual)
                {
                    throw new ArgumentException("An icon threshold compares with >= or >.");
                }
                Owner.Xl.IconSetOperators[Index] = value == (int)XlFormatConditionOperator.xlGreater ? XLCFIconSetOperator.GreaterThan : XLCFIconSetOperator.EqualOrGreaterThan;
            }
        }
    }
}
