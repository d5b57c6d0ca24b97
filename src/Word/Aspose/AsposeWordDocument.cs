/*
 * Builds a Word document through one Aspose.Words DocumentBuilder: callers open sections and add
 * report sources or worksheets, then save the result as DOCX to a path or a stream. Each addition
 * runs BeforeHandle, which inserts any pending page or section break, then writes the content,
 * then runs AfterHandle. AfterHandle ends the paragraph with the source's bottom spacing and
 * records whether the next item must start on a new page. The fields _first, _breakAfter and
 * _breakAfterType carry this state between calls, and Setup reapplies _currentSettings after each
 * section break that BeforeHandle or NewSection inserts.
 */
using Aspose.Words;
using Aspose.Words.BuildingBlocks;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Board.Reporting.Excel;
using System.Security.Cryptography;
using Board.Reporting.Report;
using Border = Aspose.Words.Border;
using Row = Aspose.Words.Tables.Row;

namespace Board.Reporting.Word.Aspose
{
    public class AsposeWordDocument : IReportDocument<IWordSource>
    {
        private PaperReportSectionSettings _currentSettings;
        private bool _first = true;
        private readonly DocumentBuilder _builder;
        private BreakType _breakAfterType;
        private bool _breakAfter;

        static AsposeWordDocument()
        {
            new License().SetLicense("Aspose.Total.lic");
        }

        public AsposeWordDocument(PaperReportSectionSettings currentSettings = null)
        {
            var doc = new global::Aspose.Words.Document();
            _builder = new DocumentBuilder(doc);
            _builder.ParagraphFormat.Style.Name = "No Spacing";
            _currentSettings = currentSettings;
            _builder.Setup(_currentSettings);
        }

        public void Save(string path)
        {
            PrepareForSave();

            _builder.Document.Save(path, global::Aspose.Words.SaveFormat.Docx);
        }

        /// <summary>
        /// The returned MemoryStream is rewound to position 0 so the caller can read the DOCX from
        /// the start. Disposing it is left to the caller.
        /// </summary>
        public Stream Save()
        {
            PrepareForSave();

            var stream = new MemoryStream();

            _builder.Document.Save(stream, global::Aspose.Words.SaveFormat.Docx);

            stream.Seek(0, SeekOrigin.Begin);

            return stream;
        }

        /// <summary>
        /// No break is inserted for the first section, so the document does not open with an empty
        /// page. The settings passed here become the ones that Setup reapplies after later section
        /// breaks.
        /// </summary>
        public void NewSection(PaperReportSectionSettings settings)
        {
            if (!_first)
            {
                _builder.InsertBreak(global::Aspose.Words.BreakType.SectionBreakNewPage);
            }

            _currentSettings = settings;
            _first = false;
            _builder.Setup(_currentSettings);
        }

        /// <summary>
        /// The worksheet counts as an item with no break before it. The callback runs AfterHandle
        /// with no break and zero spacing, so the paragraph that follows the table is started only
        /// when the worksheet invokes the callback.
        /// </summary>
        public IWordWorksheet BeginWorksheet(CultureInfo cultureInfo = null)
        {
            BeforeHandle(false, false);

            return new Worksheet.AsposeWorksheet(cultureInfo, _builder, () =>
            {
                AfterHandle(false, 0, false);
            });
        }

        public void Add(IWordSource source)
        {
            // A full-page source makes BeforeHandle insert a section break instead of a page
            // break, and it turns a requested break after it into a section break too.
            var isFullPageSource = source is ReportFullPageSource;
            BeforeHandle(source.BreakBefore, isFullPageSource);

            // The dynamic cast makes the Handle overload be chosen by the source's runtime type. A
            // type that has no overload of its own falls to the IWordSource version, which throws
            // NotImplementedException.
            Handle((dynamic) source);

            AfterHandle(source.BreakAfter, source.Bottom, isFullPageSource);
        }

        private void Handle(IWordSource source)
        {
            throw new NotImplementedException($"{nameof(AsposeWordDocument)}.{nameof(Handle)}({source.GetType().Name})");
        }

        /// <summary>
        /// source.Bottom is used here as the image's bottom distance and again by AfterHandle as
        /// the paragraph's space after, so the gap below an image counts it twice.
        /// </summary>
        private void Handle(ReportImageSource source)
        {
            _builder.ParagraphFormat.Alignment = global::Aspose.Words.ParagraphAlignment.Center;

            Shape shape = _builder.InsertImage(source.Stream);
            shape.WrapType = global::Aspose.Words.Drawing.WrapType.Inline;
            shape.DistanceBottom = ConvertUtil.PixelToPoint(source.Bottom);
            shape.HorizontalAlignment = global::Aspose.Words.Drawing.HorizontalAlignment.Center;
        }

        private void Handle(ReportHtmlTextSource source)
        {
            _builder.Font.Set(source.Font);
            _builder.InsertHtml(source.Html, true);
        }

        private void Handle(ReportTextSource source)
        {
            _builder.Font.Set(source.Font);
            _builder.Write(source.Text);
        }

        /// <summary>
        /// Builds a cover page. The margins are zeroed, a page-sized text box filled with
        /// source.Background is placed behind the text, and a second, page-wide text box sized to
        /// its text holds the centred title and subtitle. Both boxes sit at 0,0 relative to the
        /// page and have transparent outlines.
        /// </summary>
        private void Handle(ReportFullPageSource source)
        {
            // If no settings are set, the page is A4 in portrait.
            _builder.SetPageSize(_currentSettings?.PageSize ?? ReportPageSize.A4);
            _builder.SetLandscape(_currentSettings?.Landscape ?? false);
            _builder.SetMargins(new ReportMargin {Top = 0, Bottom = 0, Left = 0, Right = 0});

            var background = new Shape(_builder.Document, ShapeType.TextBox)
            {
                Width = _builder.PageSetup.PageWidth,
                Height = _builder.PageSetup.PageHeight,
                RelativeHorizontalPosition = RelativeHorizontalPosition.Page,
                RelativeVerticalPosition = RelativeVerticalPosition.Page,
                Left = 0,
                Top = 0,
                WrapType = global::Aspose.Words.Drawing.WrapType.None,
                BehindText = true,
                FillColor = source.Background,
                Stroke = {Color = Color.Transparent}
            };
            _builder.InsertNode(background);

            var title = new Shape(_builder.Document, ShapeType.TextBox)
            {
                Width = _builder.PageSetup.PageWidth,
                RelativeHorizontalPosition = RelativeHorizontalPosition.Page,
                RelativeVerticalPosition = RelativeVerticalPosition.Page,
                Left = 0,
                Top = 0,
                WrapType = global::Aspose.Words.Drawing.WrapType.None,
                VerticalAlignment = global::Aspose.Words.Drawing.VerticalAlignment.Center,
                BehindText = true,
                FillColor = Color.Transparent,
                Stroke = {Color = Color.Transparent}
            };
            title.TextBox.FitShapeToText = true;
            title.AppendChild(new Paragraph(_builder.Document));
            _builder.InsertNode(title);

            _builder.MoveTo(title.FirstParagraph);
            _builder.ParagraphFormat.Alignment = global::Aspose.Words.ParagraphAlignment.Center;
            _builder.Font.Set(source.TitleFont);
            _builder.Write(source.Title);
            _builder.Font.ClearFormatting();

            _builder.ParagraphFormat.SpaceAfter = ConvertUtil.PixelToPoint(16);
            _builder.InsertBreak(global::Aspose.Words.BreakType.ParagraphBreak);

            _builder.Font.Set(source.SubTitleFont);
            _builder.Write(source.SubTitle);
            _builder.Font.ClearFormatting();

            // Returns the builder to the body so that later content is not written inside the
            // title box.
            _builder.MoveToDocumentEnd();
        }

        private void PrepareForSave()
        {
            _builder.MoveToDocumentEnd();
            // Removes the empty paragraph left by the last AfterHandle so the saved file does not
            // end with a blank line or page; one right after a table stays, as Word needs a
            // paragraph there.
            if (_builder.CurrentParagraph?.HasChildNodes == false && !(_builder.CurrentParagraph.PreviousSibling is Table))
            {
                _builder.CurrentParagraph.Remove();
            }
        }

        /// <summary>
        /// Setting SpaceAfter before the break puts the spacing on the paragraph being ended.
        /// Clearing the formatting afterwards resets the new paragraph, which would otherwise
        /// inherit that spacing and the font. A requested break is only recorded here and is
        /// inserted by the next BeforeHandle, so a break after the last item adds no trailing empty
        /// page.
        /// </summary>
        private void AfterHandle(bool breakAfter, int bottom, bool isFullPageSource)
        {
            _builder.ParagraphFormat.SpaceAfter = ConvertUtil.PixelToPoint(bottom);
            _builder.InsertBreak(global::Aspose.Words.BreakType.ParagraphBreak);
            _builder.Font.ClearFormatting();
            _builder.ParagraphFormat.ClearFormatting();

            if (breakAfter)
            {
                _breakAfter = true;
                _breakAfterType = isFullPageSource ? global::Aspose.Words.BreakType.SectionBreakNewPage : global::Aspose.Words.BreakType.PageBreak;
            }
        }

        /// <summary>
        /// Nothing is inserted before the first item. After that, a break is inserted when the
        /// source asks for one before it or the previous item asked for one after it. The break is
        /// a section break if the new source is full-page or the pending break was a section break;
        /// otherwise it is a page break. Example: a full-page cover with BreakAfter followed by a
        /// text source gives a section break, and Setup then restores _currentSettings instead of
        /// the cover's zero margins.
        /// </summary>
        private void BeforeHandle(bool breakBefore, bool isFullPageSource)
        {
            if (!_first)
            {
                if (breakBefore || _breakAfter)
                {
                    var breakType = isFullPageSource || _breakAfterType == global::Aspose.Words.BreakType.SectionBreakNewPage ? global::Aspose.Words.BreakType.SectionBreakNewPage : global::Aspose.Words.BreakType.PageBreak;

                    _builder.InsertBreak(breakType);

                    if (breakType == global::Aspose.Words.BreakType.SectionBreakNewPage)
                        _builder.Setup(_currentSettings);
                }
            }

            // The pending break is used up on every call; on the first call it is dropped without
            // being inserted.
            _breakAfterType = global::Aspose.Words.BreakType.PageBreak;
            _breakAfter = false;
            _first = false;
        }

        public bool IsLicensed()
        {
            return new global::Aspose.Words.License().IsLicensed;
        }
    }
}
