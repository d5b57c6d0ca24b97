// Stand-in for Aspose.Pdf written from the calls in src/: a document of pages, opened from and saved to PDF with PdfSharpCore.
using System.Collections.ObjectModel;
using System.IO;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;

namespace Aspose.Pdf
{
    public enum SaveFormat
    {
        Pdf
    }

    public enum PageLayout
    {
        SinglePage
    }

    public class Document
    {
        public Document()
        {
            Pages = new PageCollection();
        }

        /// <summary>
        /// Opens an existing PDF; each of its pages keeps its content when added to another document.
        /// </summary>
        public Document(Stream stream) : this()
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            var bytes = copy.ToArray();
            var source = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Import);
            for (var i = 0; i < source.PageCount; i++)
            {
                var page = new Page(new ImportedPage(bytes, i + 1));
                page.SetPageSize(source.Pages[i].Width.Point, source.Pages[i].Height.Point);
                Pages.Add(page);
            }
        }

        /// <summary>
        /// The stand-in is never licensed.
        /// </summary>
        public static bool IsLicensed => false;

        public PageCollection Pages { get; }
        public bool FitWindow { get; set; }
        public bool DisplayDocTitle { get; set; }
        public bool CenterWindow { get; set; }
        /// <summary>
        /// PdfSharpCore draws every page taken from one opened PDF from a single copy of it, so content is always
        /// reused; the setting is kept for callers.
        /// </summary>
        public bool AllowReusePageContent { set { } }
        public PageLayout PageLayout { get; set; }

        public void Save(string path)
        {
            using (var file = File.Create(path))
            {
                Save(file, SaveFormat.Pdf);
            }
        }

        public void Save(Stream stream, SaveFormat format)
        {
            var pdf = new PdfDocument();
            pdf.ViewerPreferences.FitWindow = FitWindow;
            pdf.ViewerPreferences.DisplayDocTitle = DisplayDocTitle;
            pdf.ViewerPreferences.CenterWindow = CenterWindow;
            pdf.PageLayout = (PdfPageLayout) PageLayout;
            Typesetter.Render(Pages, pdf);
            pdf.Save(stream, false);
        }
    }

    public class PageCollection : Collection<Page>
    {
        /// <summary>
        /// A new portrait A4 page with margins of one inch (72 points) on every side.
        /// </summary>
        public Page Add()
        {
            var page = new Page(null);
            page.PageInfo.Margin = new MarginInfo(72, 72, 72, 72);
            base.Add(page);
            return page;
        }

        /// <summary>
        /// Adds a copy of a page of another document, which keeps that page's content.
        /// </summary>
        public new Page Add(Page page)
        {
            var copy = new Page(page.Imported);
            copy.PageInfo.Width = page.PageInfo.Width;
            copy.PageInfo.Height = page.PageInfo.Height;
            copy.PageInfo.IsLandscape = page.PageInfo.IsLandscape;
            base.Add(copy);
            return copy;
        }

        protected override void InsertItem(int index, Page item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }
    }
}
