/*
 * Holds two-way tables between this library's enumerations and the Excel interop enumerations,
 * with one BaseConverter for each kind, filled by collection initialisers. The wrappers call
 * ToGeneric on values read from Excel and ToSpecific on values they write. Only the pairs listed
 * here are mapped.
 */
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal static class InteropConverters
    {
        /// <summary>
        /// Only the four outer edges are listed. The indexer of InteropBorderCollection converts
        /// its BorderIndex through this table.
        /// </summary>
        internal static readonly BaseConverter<BorderIndex, XlBordersIndex> BorderIndex = new BaseConverter<BorderIndex, XlBordersIndex>
        {
            { Excel.BorderIndex.Left, XlBordersIndex.xlEdgeLeft },
            { Excel.BorderIndex.Bottom, XlBordersIndex.xlEdgeBottom },
            { Excel.BorderIndex.Right, XlBordersIndex.xlEdgeRight },
            { Excel.BorderIndex.Top, XlBordersIndex.xlEdgeTop }
        };

        /// <summary>
        /// Only none and continuous lines are listed. This table is the one converter given a
        /// constructor argument, Excel.BorderStyle.None.
        /// </summary>
        internal static readonly BaseConverter<BorderStyle, XlLineStyle> BorderStyle = new BaseConverter<BorderStyle, XlLineStyle>(Excel.BorderStyle.None)
        {
            { Excel.BorderStyle.None, XlLineStyle.xlLineStyleNone },
            { Excel.BorderStyle.Continuous, XlLineStyle.xlContinuous }
        };

        /// <summary>
        /// InteropBorder casts the int weight it reads to XlBorderWeight and looks it up here.
        /// Thin, medium and thick are the entries.
        /// </summary>
        internal static readonly BaseConverter<BorderWeight, XlBorderWeight> BorderWeight = new BaseConverter<BorderWeight, XlBorderWeight>
        {
            { Excel.BorderWeight.Thin, XlBorderWeight.xlThin },
            { Excel.BorderWeight.Thick, XlBorderWeight.xlThick },
            { Excel.BorderWeight.Medium, XlBorderWeight.xlMedium }
        };

        /// <summary>
        /// Only cell-value conditions are listed.
        /// </summary>
        internal static readonly BaseConverter<FormatConditionType, XlFormatConditionType> FormatConditionType = new BaseConverter<FormatConditionType, XlFormatConditionType>
        {
            { Excel.FormatConditionType.CellValue, XlFormatConditionType.xlCellValue }
        };

        /// <summary>
        /// Only equal, greater, greater-or-equal, less and less-or-equal are listed.
        /// </summary>
        internal static readonly BaseConverter<FormatConditionOperator, XlFormatConditionOperator> FormatConditionOperator = new BaseConverter<FormatConditionOperator, XlFormatConditionOperator>
        {
            { Excel.FormatConditionOperator.Equal, XlFormatConditionOperator.xlEqual },
            { Excel.FormatConditionOperator.Greater, XlFormatConditionOperator.xlGreater },
            { Excel.FormatConditionOperator.GreaterEqual, XlFormatConditionOperator.xlGreaterEqual },
            { Excel.FormatConditionOperator.Less, XlFormatConditionOperator.xlLess },
            { Excel.FormatConditionOperator.LessEqual, XlFormatConditionOperator.xlLessEqual }
        };

        /// <summary>
        /// Only numeric thresholds are listed. InteropColorScaleCriteria.Type reads and writes
        /// through this table.
        /// </summary>
        internal static readonly BaseConverter<ConditionValueType, XlConditionValueTypes> ConditionValueType = new BaseConverter<ConditionValueType, XlConditionValueTypes>
        {
            { Excel.ConditionValueType.ValueNumber, XlConditionValueTypes.xlConditionValueNumber }
        };

        /// <summary>
        /// Both alignment tables target the shared Constants enumeration, so xlCenter appears in
        /// each. Because the tables are separate, a horizontal value is never looked up among
        /// vertical ones.
        /// </summary>
        internal static readonly BaseConverter<HorizontalAlignment, Constants> HorizontalAlignment = new BaseConverter<HorizontalAlignment, Constants>
        {
            { Excel.HorizontalAlignment.Center, Constants.xlCenter },
            { Excel.HorizontalAlignment.Right, Constants.xlRight },
            { Excel.HorizontalAlignment.Left, Constants.xlLeft }
        };

        internal static readonly BaseConverter<VerticalAlignment, Constants> VerticalAlignment  = new BaseConverter<VerticalAlignment, Constants>
        {
            { Excel.VerticalAlignment.Center, Constants.xlCenter },
            { Excel.VerticalAlignment.Top, Constants.xlTop },
            { Excel.VerticalAlignment.Bottom, Constants.xlBottom },
        };

        /// <summary>
        /// The generic names do not follow the Excel ones exactly. For example, TrafficLights31
        /// maps to xl3TrafficLights1 and Ratings5 maps to xl5CRV.
        /// </summary>
        internal static readonly BaseConverter<IconSet, XlIconSet> IconSet = new BaseConverter<IconSet, XlIconSet>
        {
            { Excel.IconSet.ArrowsGray3, XlIconSet.xl3ArrowsGray },
            { Excel.IconSet.Arrows3, XlIconSet.xl3Arrows },
            { Excel.IconSet.Flags3, XlIconSet.xl3Flags },
            { Excel.IconSet.TrafficLights31, XlIconSet.xl3TrafficLights1 },
            { Excel.IconSet.TrafficLights32, XlIconSet.xl3TrafficLights2 },
            { Excel.IconSet.Signs3, XlIconSet.xl3Signs },
            { Excel.IconSet.Symbols3, XlIconSet.xl3Symbols },
            { Excel.IconSet.Symbols32, XlIconSet.xl3Symbols2 },
            { Excel.IconSet.ArrowsGray5, XlIconSet.xl5ArrowsGray },
            { Excel.IconSet.Arrows5, XlIconSet.xl5Arrows },
            { Excel.IconSet.Ratings5, XlIconSet.xl5CRV },
            { Excel.IconSet.Quarters5, XlIconSet.xl5Quarters }
        };
    }
}
