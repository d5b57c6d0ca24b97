/*
 * Holds one static lookup table per neutral Excel enum. Each table pairs a Board.Reporting.Excel
 * member with its Aspose.Cells counterpart, so settings can be translated before they reach the
 * library. The tables are built once by the static initializer and shared read-only. Each table
 * lists every member of its source enum exactly once, so a member added to one of those enums
 * needs a matching entry here. The alias C keeps the Aspose types apart from same-named neutral
 * types such as FormatConditionType.
 */
#region Using Directives

using C = Aspose.Cells;

#endregion
using Board.Reporting.Excel;

namespace Board.Reporting.Excel.Aspose
{
	internal static class AsposeConverters
	{
		/// <summary>
		/// Maps each of the four border edges to the Aspose border type for the same side.
		/// </summary>
		internal static readonly BaseConverter<BorderIndex, C.BorderType> BorderIndex = new BaseConverter<BorderIndex, C.BorderType>
		{
			{ Excel.BorderIndex.Left, C.BorderType.LeftBorder },
			{ Excel.BorderIndex.Bottom, C.BorderType.BottomBorder },
			{ Excel.BorderIndex.Right,  C.BorderType.RightBorder },
			{ Excel.BorderIndex.Top, C.BorderType.TopBorder }
		};
		/// <summary>
		/// The neutral condition-type and value-type enums have one member each, so this table and
		/// the ConditionValueType table each hold a single entry.
		/// </summary>
		internal static readonly BaseConverter<FormatConditionType, C.FormatConditionType> FormatConditionType = new BaseConverter<FormatConditionType, C.FormatConditionType>
		{
			{ Excel.FormatConditionType.CellValue, C.FormatConditionType.CellValue }
		};
		/// <summary>
		/// Only this table passes a constructor argument, Equal, which is the first operator
		/// member. Each of the five operators maps to the Aspose operator for the same comparison,
		/// for example GreaterEqual to GreaterOrEqual.
		/// </summary>
		internal static readonly BaseConverter<FormatConditionOperator, C.OperatorType> FormatConditionOperator = new BaseConverter<FormatConditionOperator, C.OperatorType>(Excel.FormatConditionOperator.Equal)
		{
			{ Excel.FormatConditionOperator.Equal, C.OperatorType.Equal },
			{ Excel.FormatConditionOperator.Greater, C.OperatorType.GreaterThan },
			{ Excel.FormatConditionOperator.GreaterEqual, C.OperatorType.GreaterOrEqual },
			{ Excel.FormatConditionOperator.Less, C.OperatorType.LessThan },
			{ Excel.FormatConditionOperator.LessEqual, C.OperatorType.LessOrEqual }
		};
		internal static readonly BaseConverter<ConditionValueType, C.FormatConditionValueType> ConditionValueType = new BaseConverter<ConditionValueType, C.FormatConditionValueType>
		{
			{ Excel.ConditionValueType.ValueNumber, C.FormatConditionValueType.Number }
		};
		internal static readonly BaseConverter<HorizontalAlignment, C.TextAlignmentType> HorizontalAlignment = new BaseConverter<HorizontalAlignment, C.TextAlignmentType>
		{
			{ Excel.HorizontalAlignment.Center, C.TextAlignmentType.Center },
			{ Excel.HorizontalAlignment.Right, C.TextAlignmentType.Right },
			{ Excel.HorizontalAlignment.Left, C.TextAlignmentType.Left }
		};
		/// <summary>
		/// Center appears in both alignment tables and maps to the same TextAlignmentType.Center,
		/// because both tables target one Aspose enum.
		/// </summary>
		internal static readonly BaseConverter<VerticalAlignment, C.TextAlignmentType> VerticalAlignment = new BaseConverter<VerticalAlignment, C.TextAlignmentType>
		{
			{ Excel.VerticalAlignment.Center, C.TextAlignmentType.Center },
			{ Excel.VerticalAlignment.Bottom, C.TextAlignmentType.Bottom },
			{ Excel.VerticalAlignment.Top, C.TextAlignmentType.Top }
		};
		/// <summary>
		/// Neutral names put the icon count last (Arrows3), while Aspose names put it first
		/// (ThreeArrows). A trailing 1 or 2, as in TrafficLights31, TrafficLights32 and Symbols32,
		/// picks the variant, matching ThreeTrafficLights1, ThreeTrafficLights2 and ThreeSymbols2.
		/// </summary>
		internal static readonly BaseConverter<IconSet, C.IconSetType> IconSet = new BaseConverter<IconSet, C.IconSetType>()
		{
			{ Excel.IconSet.ArrowsGray3, C.IconSetType.ThreeArrowsGray },
			{ Excel.IconSet.Arrows3, C.IconSetType.ThreeArrows },
			{ Excel.IconSet.Flags3, C.IconSetType.ThreeFlags },
			{ Excel.IconSet.TrafficLights31, C.IconSetType.ThreeTrafficLights1 },
			{ Excel.IconSet.TrafficLights32, C.IconSetType.ThreeTrafficLights2 },
			{ Excel.IconSet.Signs3, C.IconSetType.ThreeSigns },
			{ Excel.IconSet.Symbols3, C.IconSetType.ThreeSymbols },
			{ Excel.IconSet.Symbols32, C.IconSetType.ThreeSymbols2 },
			{ Excel.IconSet.ArrowsGray5, C.IconSetType.FiveArrowsGray },
			{ Excel.IconSet.Arrows5, C.IconSetType.FiveArrows },
			{ Excel.IconSet.Ratings5, C.IconSetType.FiveRating },
			{ Excel.IconSet.Quarters5, C.IconSetType.FiveQuarters }
		};
	}
}
