/*
 * Builds a PDF by appending report sources one at a time. Pages are created lazily: CurrentPage
 * adds a page set up with the current section settings only when content needs one. NewSection and
 * the BreakBefore/BreakAfter flags drop the current page, so the next content starts a fresh page.
 * Add picks a Handle overload by the source's runtime type; most return a paragraph for the
 * current page, while existing PDFs are appended as whole pages. Both Save overloads first make
 * sure there is at least one page.
 */
using System;
using System.Globalization;
using System.IO;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using Board.Reporting.Report;
using Document = Aspose.Pdf.Document;
using Image = Aspose.Pdf.Image;
using Page = Aspose.Pdf.Page;
using Table = Aspose.Pdf.Table;

namespace Board.Reporting.Pdf.Aspose
{
    public class AsposePdfDocument : IPaperReportDocument<IPdfSource>
    {
        /// <summary>
        /// Runs once, before the type is first used, so each instance is licensed.
        /// </summary>
        static AsposePdfDocument()
        {
            new License().SetLicense("Aspose.Total.lic");
        }

        /// <summary>
        /// May be null when built without settings; the full-page handler then uses A4 portrait.
        /// </summary>
        private PaperReportSectionSettings _currentSettings;
        private readonly Document _document;
        /// <summary>
        /// Null means the next content needs a new page.
        /// </summary>
        private Page _internalPage;

        private Page CurrentPage
        {
            get
            {
                // The new page is numbered by the page count after adding it, e.g. 3 when two
                // pages already exist.
                if (_internalPage == null)
                {
                    _internalPage = _document.Pages.Add();
                    _internalPage.Setup(_document.Pages.Count, _currentSettings);
                }

                return _internalPage;
            }
        }

        public AsposePdfDocument(PaperReportSectionSettings currentSettings = null)
        {
            _currentSettings = currentSettings;

            _document = new Document
            {
                FitWindow = true,
                DisplayDocTitle = true,
                CenterWindow = true,
                AllowReusePageContent = true,
                PageLayout = PageLayout.SinglePage
            };
        }

        public void Save(string path)
        {
            // An empty document gets one blank page so the saved file is never pageless.
            if (_document.Pages.Count == 0)
            {
                _document.Pages.Add().Setup(_document.Pages.Count, _currentSettings);
            }

            _document.Save(path);
        }

        public Stream Save()
        {
            if (_document.Pages.Count == 0)
            {
                _document.Pages.Add().Setup(_document.Pages.Count, _currentSettings);
            }

            var stream = new MemoryStream();
            _document.Save(stream, SaveFormat.Pdf);
            // Rewound so the caller reads from the start; the caller owns and disposes the stream.
            stream.Seek(0, SeekOrigin.Begin);
            return stream;
        }

        public void NewSection(PaperReportSectionSettings settings)
        {
            _currentSettings = settings;
            // The next content opens a new page that uses the new settings.
            _internalPage = null;
        }

        public void Add(IPdfSource source)
        {
            if (source.BreakBefore)
            {
                _internalPage = null;
            }

            // The dynamic cast makes overload resolution use the runtime type; a source with no
            // matching overload falls into the IPdfSource one and throws.
            dynamic element = Handle((dynamic) source);
            // Null means the handler added pages itself and has nothing for the current page.
            if (element != null)
            {
                // Only the bottom margin comes from the source, setting the space below the
                // element.
                element.Margin = new MarginInfo(0, source.Bottom, 0, 0);
                CurrentPage.Paragraphs.Add(element);
            }

            if (source.BreakAfter)
            {
                _internalPage = null;
            }
        }

        private BaseParagraph Handle(IPdfSource source)
        {
            throw new System.NotImplementedException(string.Format("{0}.{1}({2})", nameof(AsposePdfDocument), nameof(Handle), source.GetType().Name));
        }

        private BaseParagraph Handle(ReportTextSource source)
        {
            var segment = new TextSegment(source.Text);
            var textFragment = new TextFragment();
            textFragment.Segments.Add(segment);
            textFragment.TextState.SetFont(source.Font);
            return textFragment;
        }

        private BaseParagraph Handle(ReportImageSource source)
        {
            // Usable area inside the margins, e.g. 595 wide with 50 left and right gives 495.
            var maxWidth = (int) Math.Floor(CurrentPage.PageInfo.Width - CurrentPage.PageInfo.Margin.Left - CurrentPage.PageInfo.Margin.Right);
            var maxHeight = (int) Math.Floor(CurrentPage.PageInfo.Height - CurrentPage.PageInfo.Margin.Bottom - CurrentPage.PageInfo.Margin.Top);

            // Width and height are swapped for landscape pages so the limits match the landscape
            // orientation.
            if (CurrentPage.PageInfo.IsLandscape)
            {
                var swap = maxWidth;
                maxWidth = maxHeight;
                maxHeight = swap;
            }

            var image = new Image
            {
                ImageStream = source.Stream,
                HorizontalAlignment = HorizontalAlignment.Center
            };

            // Images with no known size keep their natural scale.
            if (source.OriginHeight > 0 && source.OriginWidth > 0)
            {
                // The smaller fit ratio wins and is capped at 1, so images shrink but never grow:
                // 495 by 700 space for a 990 by 700 image gives 0.5.
                var scale = Math.Min(Math.Min((float) maxWidth/source.OriginWidth, (float) maxHeight/source.OriginHeight), 1);

                image.ImageScale = scale;
            }

            return image;
        }

        private BaseParagraph Handle(PdfExistingDocumentSource source)
        {
            var sourcePdf = new Document(source.Stream);
            foreach (var page in sourcePdf.Pages)
            {
                // Each imported page goes at the end and is set up with the current settings, and
                // the third argument is true.
                _document.Pages.Add(page).Setup(_document.Pages.Count, _currentSettings, true);
            }

            return null;
        }

        private BaseParagraph Handle(ReportHtmlTextSource source)
        {
            var fragment = new HtmlFragment(source.Html)
            {
                TextState = new TextState()
            };
            fragment.TextState.SetFont(source.Font);
            return fragment;
        }

        private BaseParagraph Handle(ReportFullPageSource source)
        {
            // Set directly instead of through CurrentPage, so this page skips Setup and gets only
            // size and orientation.
            _internalPage = _document.Pages.Add();
            _internalPage.SetPageSize(_currentSettings?.PageSize ?? ReportPageSize.A4)
                .SetLandscape(_currentSettings?.Landscape ?? false);

            // Zero margins let the box cover the whole page.
            CurrentPage.PageInfo.Margin = new MarginInfo(0, 0, 0, 0);

            var pageWidth = CurrentPage.PageInfo.IsLandscape ? CurrentPage.PageInfo.Height : CurrentPage.PageInfo.Width;
            var pageHeight = CurrentPage.PageInfo.IsLandscape ? CurrentPage.PageInfo.Width : CurrentPage.PageInfo.Height;

            var floatBox = new FloatingBox((float) pageWidth, (float) pageHeight)
            {
                Left = 0,
                Top = 0,
                BackgroundColor = Color.FromRgb(source.Background)
            };

            var table = new Table
            {
                DefaultColumnWidth = pageWidth.ToString(CultureInfo.InvariantCulture),
                VerticalAlignment = VerticalAlignment.Center
            };

            var titleRow = table.Rows.Add();
            var title = new TextFragment(source.Title);
            title.TextState.SetFont(source.TitleFont);
            title.TextState.HorizontalAlignment = HorizontalAlignment.Center;
            titleRow.Cells.Add().Paragraphs.Add(title);

            var subTitleRow = table.Rows.Add();
            var subTitle = new TextFragment(source.SubTitle)
            {
                Margin =
                {
                    Top = 16
                }
            };
            subTitle.TextState.SetFont(source.SubTitleFont);
            subTitle.TextState.HorizontalAlignment = HorizontalAlignment.Center;
            subTitleRow.Cells.Add().Paragraphs.Add(subTitle);

            var tableHeight = table.GetHeight();
            // Centers the title block vertically: an 842-high page with a 100-high table gives a
            // top margin of 371.
            table.Margin.Top = (pageHeight/2) - (tableHeight/2);

            floatBox.Paragraphs.Add(table);

            // The page stays current, so later content lands on it unless the source breaks after.
            return floatBox;
        }

        public bool IsLicensed()
        {
            return Document.IsLicensed;
        }
    }
}
