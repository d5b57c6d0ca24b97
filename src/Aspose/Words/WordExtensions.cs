/*
 * Configures Aspose.Words sections from report settings and builds their headers and footers as
 * borderless one-row tables with left, center and right cells. Setup resets the current section's
 * page setup and applies orientation, paper size and margins. It then removes every existing
 * header and footer, adds the primary ones and returns the builder to the document end.
 * Placeholder text is split around page-number commands, which become PAGE and NUMPAGES fields.
 * Separate helpers apply a report font and pad a table to a given size.
 */
using Board.Reporting.Report;
using Board.Reporting.Word.Aspose;
using Aspose.Words.Tables;
using System;
using System.Drawing;
using Cell = Aspose.Words.Tables.Cell;
using Row = Aspose.Words.Tables.Row;

namespace Aspose.Words
{
    internal static class DocumentBuilderExtensions
    {
        internal static void Setup(this DocumentBuilder builder, PaperReportSectionSettings settings)
        {
            // Cleared even when settings is null, so the section starts from default page setup
            // either way.
            builder.CurrentSection.PageSetup.ClearFormatting();

            if (settings == null)
                return;

            var section = builder.CurrentSection;

            builder.SetLandscape(settings.Landscape);
            builder.SetPageSize(settings.PageSize);
            builder.SetMargins(settings.Margin);

            foreach (HeaderFooterType value in Enum.GetValues(typeof(HeaderFooterType)))
                section.HeadersFooters[value]?.Remove();

            if (settings.Header != null)
            {
                // Header.Top is multiplied by 10 and converted as millimeters: a Top of 1.2 gives
                // 12 mm, about 34 points.
                section.PageSetup.HeaderDistance = ConvertUtil.MillimeterToPoint(settings.Header.Top*10);
                builder.AddHeaderFooterTable(HeaderFooterType.HeaderPrimary, settings.Header);
            }

            if (settings.Footer != null)
            {
                section.PageSetup.FooterDistance = ConvertUtil.MillimeterToPoint(settings.Footer.Bottom*10);
                builder.AddHeaderFooterTable(HeaderFooterType.FooterPrimary, settings.Footer);
            }

            // AddHeaderFooterTable leaves the builder inside the header or footer, so it is moved
            // back to the body.
            builder.MoveToDocumentEnd();
        }

        internal static void SetMargins(this DocumentBuilder builder, ReportMargin margin)
        {
            if (margin == null)
                return;

            builder.CurrentSection.PageSetup.BottomMargin = ConvertUtil.MillimeterToPoint(margin.Bottom * 10);
            builder.CurrentSection.PageSetup.LeftMargin = ConvertUtil.MillimeterToPoint(margin.Left * 10);
            builder.CurrentSection.PageSetup.RightMargin = ConvertUtil.MillimeterToPoint(margin.Right * 10);
            builder.CurrentSection.PageSetup.TopMargin = ConvertUtil.MillimeterToPoint(margin.Top * 10);
        }

        internal static void SetPageSize(this DocumentBuilder builder, ReportPageSize value)
        {
            // Values not listed leave the paper size as ClearFormatting set it.
            switch (value)
            {
                case ReportPageSize.A4:
                    builder.CurrentSection.PageSetup.PaperSize = PaperSize.A4;
                    break;
                case ReportPageSize.Letter:
                    builder.CurrentSection.PageSetup.PaperSize = PaperSize.Letter;
                    break;
                case ReportPageSize.A5:
                    builder.CurrentSection.PageSetup.PaperSize = PaperSize.A5;
                    break;
                case ReportPageSize.Legal:
                    builder.CurrentSection.PageSetup.PaperSize = PaperSize.Legal;
                    break;
                case ReportPageSize.A3:
                    builder.CurrentSection.PageSetup.PaperSize = PaperSize.A3;
                    break;
            }
        }

        internal static void SetLandscape(this DocumentBuilder builder, bool value)
        {
            builder.CurrentSection.PageSetup.Orientation = value ? Orientation.Landscape : Orientation.Portrait;
        }

        private static void AddHeaderFooterTable(this DocumentBuilder builder, HeaderFooterType type, PaperReportHeaderFooter value)
        {
            // Not linked to the previous section, so this section shows its own header or footer.
            var headerFooter = new HeaderFooter(builder.Document, type) { IsLinkedToPrevious = false };
            builder.CurrentSection.HeadersFooters.Add(headerFooter);
            builder.MoveToHeaderFooter(type);

            var table = builder.StartTable();

            // Each value is written right after its cell is inserted, so its text and formatting
            // go into that cell.
            var left = builder.InsertCell();
            builder.AddHeaderFooterValue(value.Left);

            var center = builder.InsertCell();
            builder.AddHeaderFooterValue(value.Center);

            var right = builder.InsertCell();
            builder.AddHeaderFooterValue(value.Right);

            table.ClearBorders();

            // Each cell gets a third of the full page width, margins included: 595.3 points gives
            // Floor(198.4) = 198.
            var placeholderWidth = Math.Floor(builder.PageSetup.PageWidth / 3);
            left.CellFormat.Width = placeholderWidth;
            center.CellFormat.Width = placeholderWidth;
            right.CellFormat.Width = placeholderWidth;

            builder.EndTable();
        }

        private static void AddHeaderFooterValue(this DocumentBuilder builder, PaperReportHeaderFooterPlaceholder value)
        {
            if (value == null)
                return;

            builder.CellFormat.WrapText = true;
            builder.CellFormat.VerticalAlignment = CellVerticalAlignment.Top;
            // An empty Color means no shading, set as transparent.
            builder.CellFormat.Shading.BackgroundPatternColor = value.Background == default(Color) ? Color.Transparent : value.Background;

            // Cell format is applied even without text; alignment and font are set only when there
            // is text.
            if (string.IsNullOrEmpty(value.Text)) return;

            builder.ParagraphFormat.Alignment = AsposeWordConverters.ReportTextAlignment.ToSpecific(value.Alignment);

            builder.Font.Set(value.Font);

            int index = 0;
            // Text between matches is written as is and each match becomes a field: "Page
            // @PageNumber of @TotalPageNumber" writes "Page ", a PAGE field, " of " and a NUMPAGES
            // field.
            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(value.Text,
                PaperReportConsts.ScriptsRegex,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline))
            {
                builder.Write(value.Text.Substring(index, match.Index - index));
                index = match.Index + match.Length;

                // The regex ignores case, so the match is lowered before the switch.
                switch (match.Value.ToLowerInvariant())
                {
                    case @"@pagenumber":
                        builder.InsertField(Aspose.Words.Fields.FieldType.FieldPage, true);
                        break;
                    case @"@totalpagenumber":
                        builder.InsertField(Aspose.Words.Fields.FieldType.FieldNumPages, true);
                        break;
                    default:
                        // A match that is neither command throws, with the matched text as the
                        // message.
                        throw new Exception(match.Value);
                }
            }

            // Writes whatever follows the last match, or the whole text when nothing matched.
            if (index < value.Text.Length)
                builder.Write(value.Text.Substring(index));
        }
    }

    internal static class FontExtensions
    {
        /// <summary>
        /// A null value gives black, regular, Arial, no underline and size 12; an empty Family or a
        /// Size of 0 falls back to Arial or 12.
        /// </summary>
        internal static void Set(this Font font, ReportFont value)
        {
            font.Color = value?.Foreground ?? Color.Black;
            font.Bold = value?.Bold ?? false;
            font.Italic = value?.Italic ?? false;
            font.Name = string.IsNullOrEmpty(value?.Family) ? @"Arial" : value.Family;
            font.Underline = (value?.Underline ?? false) ? Aspose.Words.Underline.Single : Underline.None;
            font.Size = value == null || value.Size == 0 ? 12 : value.Size;
        }
    }
}

namespace Aspose.Words.Tables
{
    internal static class TableExtensions
    {
        /// <summary>
        /// Only grows the table: rows are appended up to availableRows, then each row, new ones
        /// included, gets cells up to availableColumns. A 2 by 3 table padded to 4 by 5 gains two
        /// rows of 5 cells, and its first two rows gain 2 cells each.
        /// </summary>
        internal static void UpdateSize(this Table table, int availableRows, int availableColumns)
        {
            for (int i = table.Rows.Count; i < availableRows; i++)
                table.Rows.Add(new Row(table.Document) { RowFormat = { AllowBreakAcrossPages = false } });

            for (int i = 0; i < table.Rows.Count; i++)
            {
                var row = table.Rows[i];
                for (int j = row.Cells.Count; j < availableColumns; j++)
                {
                    var cell = new Cell(table.Document);
                    row.Cells.Add(cell);

                    // Padding cells are drawn without borders.
                    cell.CellFormat.Borders.LineStyle = LineStyle.None;
                }
            }
        }
    }
}
