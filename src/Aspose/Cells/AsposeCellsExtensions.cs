/*
 * Maps Aspose.Cells border types to the reporting BorderStyle and BorderWeight through one lookup
 * table, and bridges the 1-based IRange coordinates to 0-based Aspose cells. The range helpers
 * read a range's style from its top-left cell, let a caller edit it, and apply it to the whole
 * range under a StyleFlag. Other helpers convert ranges to and from inclusive CellArea bounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Board.Reporting.Excel;
using Board.Reporting.Excel.Aspose;

namespace Aspose.Cells
{
    internal static class AsposeBorderExtensions
    {
        /// <summary>
        /// Each entry pairs one Aspose border type with its style and weight; lookups in either
        /// direction scan this list, and the None entry is the fallback for unknown types.
        /// </summary>
        private static readonly List<Tuple<CellBorderType, BorderStyle, BorderWeight>> Converters = new List<Tuple<CellBorderType, BorderStyle, BorderWeight>>
        {
            new Tuple<CellBorderType, BorderStyle, BorderWeight>(CellBorderType.None, BorderStyle.None, BorderWeight.None),
            new Tuple<CellBorderType, BorderStyle, BorderWeight>(CellBorderType.Thin, BorderStyle.Continuous, BorderWeight.Thin),
            new Tuple<CellBorderType, BorderStyle, BorderWeight>(CellBorderType.Thick, BorderStyle.Continuous, BorderWeight.Thick),
            new Tuple<CellBorderType, BorderStyle, BorderWeight>(CellBorderType.Medium, BorderStyle.Continuous, BorderWeight.Medium),
        };

        internal static bool IsVisibleCellBorderTypeValue(this CellBorderType type)
        {
            // True only for Thin, Thick and Medium; any border type without an entry counts as not
            // visible.
            return type != CellBorderType.None && Converters.Any(tuple => tuple.Item1 == type);
        }

        internal static BorderStyle GetStyle(this CellBorderType type)
        {
            return type.ConvertFromCellBorderType(tuple => tuple.Item2);
        }

        internal static BorderWeight GetWeight(this CellBorderType type)
        {
            return type.ConvertFromCellBorderType(tuple => tuple.Item3);
        }

        private static T ConvertFromCellBorderType<T>(this CellBorderType type, Func<Tuple<CellBorderType, BorderStyle, BorderWeight>, T> retriever)
        {
            // A type with no entry falls back to the None row, so it maps to BorderStyle.None and
            // BorderWeight.None instead of throwing.
            var tuple = Converters.FirstOrDefault(it => it.Item1 == type) ?? Converters.First(it => it.Item1 == CellBorderType.None);
            return retriever(tuple);
        }

        internal static CellBorderType ToCellType(this BorderWeight weight)
        {
            // Throws InvalidOperationException when no entry has this weight.
            return Converters.First(tuple => tuple.Item3 == weight).Item1;
        }
    }

    internal static class AsposeCellsExtensions
    {
        internal static AsposeRange SingleCellRange(this Cells cells, int row, int col)
        {
            // row and col count from 1, as in IRange, while CreateRange takes 0-based indexes, so
            // row 1, col 1 is cell A1.
            return new AsposeRange(cells.CreateRange(row - 1, col - 1, 1, 1));
        }

        internal static Cell FirstCellFromRange(this Cells cells, IRange range)
        {
            return cells[range.Row - 1, range.Column - 1];
        }

        internal static Cell LastCellFromRange(this Cells cells, IRange range)
        {
            // Bottom-right corner: a range at row 3, column 2 spanning 4 rows and 5 columns gives
            // 0-based [3-1+4-1, 2-1+5-1] = [5, 5].
            return cells[range.Row - 1 + range.Rows.Count - 1, range.Column - 1 + range.Columns.Count - 1];
        }
    }

    internal static class AsposeRangeExtensions
    {
        internal static IEnumerable<Cell> Cells(this Range range)
        {
            // Range exposes only a non-generic enumerator, so each item is cast to Cell; cells are
            // yielded lazily as the sequence is consumed.
            var enumerator = range.GetEnumerator();
            while (enumerator.MoveNext())
            {
                yield return (Cell)enumerator.Current;
            }
        }

        internal static Style GetStyle(this Range range)
        {
            return range.Worksheet.Cells.GetCellStyle(range.FirstRow, range.FirstColumn) ?? range.Worksheet.Workbook.CreateStyle();
        }

        internal static void SetStyle(this Range range, Action<Style> updateAction, StyleFlag flag)
        {
            var style = range.GetStyle() ?? range.Worksheet.Workbook.CreateStyle();
            updateAction(style);
            // Only the properties switched on in flag are copied to the range's cells; the rest of
            // each cell's style is kept.
            range.ApplyStyle(style, flag);
        }

        internal static void SetStyle(this Range range, Action<Style> updateAction, Action<StyleFlag> updateFlagAction)
        {
            var style = range.GetStyle();
            updateAction(style);

            // Starts from an empty flag, so updateFlagAction must switch on each property that
            // updateAction changed or that change is not applied.
            var flag = new StyleFlag();
            updateFlagAction(flag);
            range.ApplyStyle(style, flag);
        }

        internal static CellArea ToCellArea(this Range range)
        {
            // End bounds are inclusive: FirstRow 2 with RowCount 3 gives EndRow 4.
            return new CellArea
            {
                StartRow = range.FirstRow,
                EndRow = range.FirstRow + range.RowCount - 1,
                StartColumn = range.FirstColumn,
                EndColumn = range.FirstColumn + range.ColumnCount - 1,
            };
        }

        internal static Range ToRange(this CellArea area, Worksheet worksheet)
        {
            var start = worksheet.Cells[area.StartRow, area.StartColumn];
            var end = worksheet.Cells[area.EndRow, area.EndColumn];

            return worksheet.Cells.CreateRange(start.Name, end.Name);
        }
    }
}
