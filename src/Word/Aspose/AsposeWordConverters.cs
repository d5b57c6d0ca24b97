/*
 * Holds static lookup tables that turn the reporting library's Excel-style and report enums into
 * the Aspose.Words enums used for Word output. Each table is a BaseConverter filled by a
 * collection initializer. The Word worksheet classes call ToSpecific on these tables; for example,
 * AsposeBorder turns a BorderStyle or BorderWeight into a LineStyle. The tables are built when the
 * class is first used and are shared through readonly static fields.
 */
using System;
using Aspose.Words.Tables;
using Aspose.Words.Fonts;
using Board.Reporting.Excel;
using Board.Reporting.Report;

namespace Board.Reporting.Word.Aspose
{
    static class AsposeWordConverters
    {
        /// <summary>
        /// Only the four outer sides have entries. AsposeBorderCollection's indexer passes its
        /// index through this table to build a border for a single side.
        /// </summary>
        internal static readonly BaseConverter<BorderIndex, global::Aspose.Words.BorderType> BorderIndex = new BaseConverter<BorderIndex, global::Aspose.Words.BorderType>
        {
            { Reporting.Excel.BorderIndex.Left, global::Aspose.Words.BorderType.Left },
            { Reporting.Excel.BorderIndex.Bottom, global::Aspose.Words.BorderType.Bottom },
            { Reporting.Excel.BorderIndex.Right, global::Aspose.Words.BorderType.Right },
            { Reporting.Excel.BorderIndex.Top, global::Aspose.Words.BorderType.Top },
        };

        /// <summary>
        /// Horizontal alignment becomes Word paragraph alignment, because in a Word table cell the
        /// horizontal placement of text belongs to the cell's paragraphs.
        /// </summary>
        internal static readonly BaseConverter<Reporting.Excel.HorizontalAlignment, global::Aspose.Words.ParagraphAlignment> HorizontalAlignment = new BaseConverter<Reporting.Excel.HorizontalAlignment, global::Aspose.Words.ParagraphAlignment>
        {
            { Reporting.Excel.HorizontalAlignment.Left, global::Aspose.Words.ParagraphAlignment.Left },
            { Reporting.Excel.HorizontalAlignment.Center, global::Aspose.Words.ParagraphAlignment.Center },
            { Reporting.Excel.HorizontalAlignment.Right, global::Aspose.Words.ParagraphAlignment.Right },
        };
        
        internal static readonly BaseConverter<ReportTextAlignment, global::Aspose.Words.ParagraphAlignment> ReportTextAlignment = new BaseConverter<ReportTextAlignment, global::Aspose.Words.ParagraphAlignment>
        {
            { Reporting.Report.ReportTextAlignment.Left, global::Aspose.Words.ParagraphAlignment.Left },
            { Reporting.Report.ReportTextAlignment.Center, global::Aspose.Words.ParagraphAlignment.Center },
            { Reporting.Report.ReportTextAlignment.Right, global::Aspose.Words.ParagraphAlignment.Right },
        };

        /// <summary>
        /// Vertical alignment, unlike horizontal, is a property of the Word cell itself.
        /// </summary>
        internal static readonly BaseConverter<Reporting.Excel.VerticalAlignment, global::Aspose.Words.Tables.CellVerticalAlignment> VerticalAlignment = new BaseConverter<Reporting.Excel.VerticalAlignment, global::Aspose.Words.Tables.CellVerticalAlignment>
        {
            { Reporting.Excel.VerticalAlignment.Top, global::Aspose.Words.Tables.CellVerticalAlignment.Top },
            { Reporting.Excel.VerticalAlignment.Center, global::Aspose.Words.Tables.CellVerticalAlignment.Center },
            { Reporting.Excel.VerticalAlignment.Bottom, global::Aspose.Words.Tables.CellVerticalAlignment.Bottom },
        };

        /// <summary>
        /// Only Continuous and None are listed, and Continuous becomes a single line.
        /// </summary>
        internal static readonly BaseConverter<Reporting.Excel.BorderStyle, global::Aspose.Words.LineStyle> BorderStyle = new BaseConverter<Reporting.Excel.BorderStyle, global::Aspose.Words.LineStyle>
        {
            { Reporting.Excel.BorderStyle.Continuous, global::Aspose.Words.LineStyle.Single },
            { Reporting.Excel.BorderStyle.None, global::Aspose.Words.LineStyle.None },
        };

        internal static readonly BaseConverter<WordWorksheetFitMode, global::Aspose.Words.Tables.AutoFitBehavior> WordWorksheetFitMode = new BaseConverter<WordWorksheetFitMode, global::Aspose.Words.Tables.AutoFitBehavior>
        {
            { Reporting.Word.WordWorksheetFitMode.AutoFitContents, global::Aspose.Words.Tables.AutoFitBehavior.AutoFitToContents },
            { Reporting.Word.WordWorksheetFitMode.AutoFitWindow, global::Aspose.Words.Tables.AutoFitBehavior.AutoFitToWindow },
            { Reporting.Word.WordWorksheetFitMode.FixedColumnWidth, global::Aspose.Words.Tables.AutoFitBehavior.FixedColumnWidths },
        };

        /// <summary>
        /// Weight is expressed through line style rather than line width: Thin gives a single line,
        /// and both Medium and Thick give a double line, so those two look the same in the output.
        /// Setting Weight on AsposeBorder overwrites any LineStyle set earlier, since both write
        /// the same Word property.
        /// </summary>
        internal static readonly BaseConverter<BorderWeight, global::Aspose.Words.LineStyle> BorderWeight = new BaseConverter<BorderWeight, global::Aspose.Words.LineStyle>
        {
            { Reporting.Excel.BorderWeight.None, global::Aspose.Words.LineStyle.None },
            { Reporting.Excel.BorderWeight.Thin, global::Aspose.Words.LineStyle.Single },
            { Reporting.Excel.BorderWeight.Medium, global::Aspose.Words.LineStyle.Double },
            { Reporting.Excel.BorderWeight.Thick, global::Aspose.Words.LineStyle.Double },
        };
    }
}
