/*
 * Lays out Aspose.Pdf pages from report section settings: page size, orientation and margins
 * first, then a header and footer built as one-row, three-column tables holding the left, center
 * and right placeholders. Setup chooses between the page's HeaderFooter slots and floating boxes
 * placed at absolute offsets, the latter zeroing the page margins once the boxes are positioned.
 * Placeholder text has its report page-number commands rewritten to Aspose's, and table heights
 * are measured so the footer can be pushed to the bottom. A TextState helper applies a report font
 * with a default for each missing part.
 */
using Aspose.Pdf.Text;
using Board.Reporting.Pdf.Aspose;
using Board.Reporting.Report;
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Aspose.Pdf
{
    internal static class PageExtensions
    {
        /// <summary>
        /// Scales report margin and offset values to PDF page units: a margin of 2 becomes 56.6.
        /// </summary>
        private const double MarginFactor = 28.3;

        internal static void Setup(this Page page, int pageCount, PaperReportSectionSettings settings, bool headerFooterAsFloatingBox = false)
        {
            if (settings == null)
                return;

            // Size, orientation and margins are set before the header and footer because those
            // read PageInfo.IsLandscape and PageInfo.Margin to size and place their tables.
            page.SetPageSize(settings.PageSize)
                .SetLandscape(settings.Landscape)
                .SetPageMargin(settings.Margin);

            if (headerFooterAsFloatingBox)
            {
                page.SetHeaderFooterAsFloatingBox(pageCount, settings.Header, settings.Footer);
                return;
            }

            page.SetHeaderFooter(pageCount, settings.Header, settings.Footer);
        }

        internal static Page SetPageSize(this Page page, ReportPageSize value)
        {
            // A4 is the default, so ReportPageSize.A4 and any value not listed end up as A4.
            PageSize size = PageSize.A4;
            switch (value)
            {
                case ReportPageSize.Letter:
                    size = PageSize.PageLetter;
                    break;
                case ReportPageSize.A5:
                    size = PageSize.A5;
                    break;
                case ReportPageSize.Legal:
                    size = PageSize.PageLegal;
                    break;
                case ReportPageSize.A3:
                    size = PageSize.A3;
                    break;
            }
            page.SetPageSize(size.Width, size.Height);
            return page;
        }

        internal static Page SetLandscape(this Page page, bool value)
        {
            page.PageInfo.IsLandscape = value;
            return page;
        }

        private static void SetPageMargin(this Page page, ReportMargin value)
        {
            if (value == null)
                return;

            page.PageInfo.Margin.Left = value.Left * MarginFactor;
            page.PageInfo.Margin.Right = value.Right * MarginFactor;
            page.PageInfo.Margin.Top = value.Top * MarginFactor;
            page.PageInfo.Margin.Bottom = value.Bottom * MarginFactor;
        }

        private static void SetHeaderFooter(this Page page, int pageCount, PaperReportHeader header, PaperReportFooter footer)
        {
            // Both parts are required: if either is null, neither header nor footer is added.
            if (header == null || footer == null)
                return;

            double headerHeight;
            page.Header = page.BuildHeader(pageCount, header, out headerHeight);
            double footerHeight;
            page.Footer = page.BuildFooter(pageCount, footer, out footerHeight);
            // Pushes the footer table down toward the bottom margin's edge. Example: bottom margin
            // 56.6, footer height 20 and footer.Bottom 0.5 (14.15) give Floor(22.45) = 22.
            page.Footer.Margin.Top = Math.Floor(page.PageInfo.Margin.Bottom - footerHeight - page.Footer.Margin.Bottom);
        }

        private static void SetHeaderFooterAsFloatingBox(this Page page, int pageCount, PaperReportHeader header, PaperReportFooter footer)
        {
            if (header == null || footer == null)
                return;

            double height;
            var headerFloatingBox = page.BuildHeaderFooterAsFloatingBox(pageCount, header, out height);
            headerFloatingBox.Left = page.PageInfo.Margin.Left;
            headerFloatingBox.Top = header.Top * MarginFactor;
            page.Paragraphs.Add(headerFloatingBox);

            // Vertical extent of the page, taken from PageInfo.Width in landscape to match how the
            // table width uses Height.
            var pageSize = page.PageInfo.IsLandscape ? page.PageInfo.Width : page.PageInfo.Height;
            var footerFloatingBox = page.BuildHeaderFooterAsFloatingBox(pageCount, footer, out height);
            footerFloatingBox.Left = page.PageInfo.Margin.Left;
            // The footer box ends footer.Bottom scaled above the page's lower edge: extent 842,
            // Bottom 1 and height 20 give Top 842 - 28.3 - 20 = 793.7.
            footerFloatingBox.Top = pageSize - (footer.Bottom * MarginFactor) - height;
            page.Paragraphs.Add(footerFloatingBox);

            // Margins are cleared only after both boxes are built, since their width and Left were
            // computed from the margins.
            page.PageInfo.Margin.Left = 0;
            page.PageInfo.Margin.Top = 0;
            page.PageInfo.Margin.Right = 0;
            page.PageInfo.Margin.Bottom = 0;
        }

        private static HeaderFooter BuildHeader(this Page page, int pageCount, PaperReportHeader value, out double height)
        {
            // Left and right margins follow the page's, so the header table lines up with the
            // body; Top offsets it by value.Top scaled.
            var header = new HeaderFooter
            {
                Margin = new MarginInfo
                {
                    Left = page.PageInfo.Margin.Left,
                    Top = value.Top * MarginFactor,
                    Bottom = 0,
                    Right = page.PageInfo.Margin.Right
                }
            };

            var table = page.BuildHeaderFooterTableAndGetHeight(pageCount, value, out height);
            header.Paragraphs.Add(table);

            return header;
        }

        private static HeaderFooter BuildFooter(this Page page, int pageCount, PaperReportFooter value, out double height)
        {
            // Mirrors BuildHeader, with value.Bottom scaled as the space kept below the footer.
            var footer = new HeaderFooter
            {
                Margin = new MarginInfo
                {
                    Left = page.PageInfo.Margin.Left,
                    Top = 0,
                    Bottom = value.Bottom * MarginFactor,
                    Right = page.PageInfo.Margin.Right
                }
            };

            var table = page.BuildHeaderFooterTableAndGetHeight(pageCount, value, out height);
            footer.Paragraphs.Add(table);

            return footer;
        }

        private static FloatingBox BuildHeaderFooterAsFloatingBox(this Page page, int pageCount, PaperReportHeaderFooter value, out double height)
        {
            // In landscape the height is the horizontal extent, as for the table's columns.
            var box = new FloatingBox
            {
                Width = (page.PageInfo.IsLandscape ? page.PageInfo.Height : page.PageInfo.Width) - page.PageInfo.Margin.Right - page.PageInfo.Margin.Left
            };

            var table = page.BuildHeaderFooterTableAndGetHeight(pageCount, value, out height);
            box.Paragraphs.Add(table);

            return box;
        }

        private static Table BuildHeaderFooterTableAndGetHeight(this Page page, int pageCount, PaperReportHeaderFooter value, out double height)
        {
            // This table keeps the Aspose page-number commands so they are resolved on each
            // rendered page; it is the one returned.
            var table = page.BuildHeaderFooterTable(value);

            try
            {
                height = table.GetHeight();
            }
            catch
            {
                // If measuring throws, a second copy is built with the page-number commands
                // replaced by this page's number and pageCount, and that copy is measured instead;
                // only the first paragraph of each first-row cell is rewritten.
                var measuredTable = page.BuildHeaderFooterTable(value);
                foreach (Cell cell in measuredTable.Rows[0].Cells)
                {
                    if (cell.Paragraphs.Count > 0)
                    {
                        var text = cell.Paragraphs[0] as Text.TextFragment;
                        if (text != null)
                        {
                            text.Text = text.Text.Replace(AsposePdfConsts.ScriptCommandForCurrentPageNumber, page.Number.ToString()).Replace(AsposePdfConsts.ScriptCommandForTotalNumberOfPages, pageCount.ToString());
                        }
                    }
                }
                height = measuredTable.GetHeight();
            }

            return table;
        }

        private static Table BuildHeaderFooterTable(this Page page, PaperReportHeaderFooter value)
        {
            var pageSize = page.PageInfo.IsLandscape ? page.PageInfo.Height : page.PageInfo.Width;
            var table = new Table
            {
                DefaultColumnWidth = ((int)Math.Ceiling((pageSize - page.PageInfo.Margin.Right - page.PageInfo.Margin.Left) / 3)).ToString()
            };

            var row = table.Rows.Add();

            SetHeaderFooterValue(row.Cells.Add(), value.Left);
            SetHeaderFooterValue(row.Cells.Add(), value.Center);
            SetHeaderFooterValue(row.Cells.Add(), value.Right);

            return table;
        }

        private static void SetHeaderFooterValue(Cell cell, PaperReportHeaderFooterPlaceholder value)
        {
            // A null placeholder leaves the cell empty with default alignment and background.
            if (value == null) return;

            cell.VerticalAlignment = VerticalAlignment.Top;

            // An empty Color means no background, so the cell keeps its default.
            if (value.Background != default(System.Drawing.Color))
                cell.BackgroundColor = Pdf.Color.FromRgb(value.Background);

            switch (value.Alignment)
            {
                case ReportTextAlignment.Left:
                    cell.Alignment = HorizontalAlignment.Left;
                    break;
                case ReportTextAlignment.Center:
                    cell.Alignment = HorizontalAlignment.Center;
                    break;
                case ReportTextAlignment.Right:
                    cell.Alignment = HorizontalAlignment.Right;
                    break;
                default:
                    // Any alignment other than Left, Center or Right throws
                    // ArgumentOutOfRangeException.
                    throw new ArgumentOutOfRangeException();
            }

            // Alignment and background still apply when there is no text; only the text fragment
            // is skipped.
            if (string.IsNullOrEmpty(value.Text)) return;

            var text = new Text.TextFragment();
            cell.Paragraphs.Add(text);
            // The report's page-number commands are matched as case-insensitive regex patterns and
            // rewritten to Aspose's; value.Text is changed in place, so the placeholder keeps the
            // rewritten text afterwards.
            value.Text = Regex.Replace(value.Text, PaperReportConsts.ScriptCommandForCurrentPageNumber, AsposePdfConsts.ScriptCommandForCurrentPageNumber, RegexOptions.IgnoreCase);
            value.Text = Regex.Replace(value.Text, PaperReportConsts.ScriptCommandForTotalNumberOfPages, AsposePdfConsts.ScriptCommandForTotalNumberOfPages, RegexOptions.IgnoreCase);
            text.Text = value.Text;
            text.TextState.SetFont(value.Font);
        }
    }
}

namespace Aspose.Pdf.Text
{
    internal static class TextStateExtensions
    {
        /// <summary>
        /// Applies a report font, falling back to Arial at size 12, black, regular and without
        /// underline for a null value or for each missing part.
        /// </summary>
        internal static void SetFont(this TextState state, ReportFont value)
        {
            var setDefaultFont = true;
            if (value != null && !string.IsNullOrEmpty(value.Family))
            {
                // If FindFont throws for this family, the exception is swallowed and Arial is used
                // instead.
                try
                {
                    state.Font = FontRepository.FindFont(value.Family, true);
                    setDefaultFont = false;
                }
                catch (Exception)
                {
                    ;
                }
            }
            if (setDefaultFont)
                state.Font = FontRepository.FindFont(@"Arial", true);

            // A size of 0 counts as unset and becomes 12.
            state.FontSize = value != null && Math.Abs(value.Size - 0f) > 0f ? value.Size : 12f;
            state.ForegroundColor = value != null && value.Foreground != default(System.Drawing.Color) ? Pdf.Color.FromRgb(value.Foreground) : Pdf.Color.Black;
            state.Underline = value != null && value.Underline;

            // Bold and italic together combine both flags; otherwise one of them or Regular is
            // chosen.
            if (value != null && value.Bold && value.Italic)
            {
                state.FontStyle = FontStyles.Bold | FontStyles.Italic;
                return;
            }

            if (value != null && value.Bold)
                state.FontStyle = FontStyles.Bold;

            else if (value != null && value.Italic)
                state.FontStyle = FontStyles.Italic;

            else
                state.FontStyle = FontStyles.Regular;
        }
    }
}
