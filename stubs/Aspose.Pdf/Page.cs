// Stand-in for Aspose.Pdf written from the calls in src/: pages with their size, orientation, margins, header and footer.
using System.Collections.ObjectModel;
using PdfSharpCore;

namespace Aspose.Pdf
{
    public class Page
    {
        internal Page(ImportedPage imported)
        {
            Imported = imported;
            Paragraphs = new Paragraphs();
            var size = PageSize.A4;
            PageInfo = new PageInfo { Width = size.Width, Height = size.Height, Margin = new MarginInfo() };
        }

        /// <summary>
        /// The page of an opened PDF whose content this page shows, from its top left corner, under its own
        /// paragraphs.
        /// </summary>
        internal ImportedPage Imported { get; }
        internal PageCollection Owner { get; set; }

        public PageInfo PageInfo { get; }
        public Paragraphs Paragraphs { get; }
        public HeaderFooter Header { get; set; }
        public HeaderFooter Footer { get; set; }

        /// <summary>
        /// The page's 1-based position in its document.
        /// </summary>
        public int Number => Owner == null ? 0 : Owner.IndexOf(this) + 1;

        public void SetPageSize(double width, double height)
        {
            PageInfo.Width = width;
            PageInfo.Height = height;
        }
    }

    /// <summary>
    /// Width and height as set; a landscape page is shown with the two swapped.
    /// </summary>
    public class PageInfo
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public bool IsLandscape { get; set; }
        public MarginInfo Margin { get; set; }

        internal double ShownWidth => IsLandscape ? Height : Width;
        internal double ShownHeight => IsLandscape ? Width : Height;
    }

    internal sealed class ImportedPage
    {
        public ImportedPage(byte[] pdf, int number)
        {
            Pdf = pdf;
            Number = number;
        }

        public byte[] Pdf { get; }
        public int Number { get; }
    }

    public class MarginInfo
    {
        public MarginInfo()
        {
        }

        public MarginInfo(double left, double bottom, double right, double top)
        {
            Left = left;
            Bottom = bottom;
            Right = right;
            Top = top;
        }

        public double Left { get; set; }
        public double Right { get; set; }
        public double Top { get; set; }
        public double Bottom { get; set; }
    }

    /// <summary>
    /// Paper sizes in points, portrait, as PdfSharpCore gives them.
    /// </summary>
    public class PageSize
    {
        private PageSize(PdfSharpCore.PageSize size)
        {
            var points = PageSizeConverter.ToSize(size);
            Width = points.Width;
            Height = points.Height;
        }

        public static PageSize A3 => new PageSize(PdfSharpCore.PageSize.A3);
        public static PageSize A4 => new PageSize(PdfSharpCore.PageSize.A4);
        public static PageSize A5 => new PageSize(PdfSharpCore.PageSize.A5);
        public static PageSize PageLetter => new PageSize(PdfSharpCore.PageSize.Letter);
        public static PageSize PageLegal => new PageSize(PdfSharpCore.PageSize.Legal);

        public double Width { get; }
        public double Height { get; }
    }

    /// <summary>
    /// Paragraphs drawn on every page that a page's content flows onto: the header from its top margin down, the
    /// footer from the top of the page's bottom margin plus its own top margin.
    /// </summary>
    public class HeaderFooter
    {
        public HeaderFooter()
        {
            Margin = new MarginInfo();
            Paragraphs = new Paragraphs();
        }

        public MarginInfo Margin { get; set; }
        public Paragraphs Paragraphs { get; }
    }

    public class Paragraphs : Collection<BaseParagraph>
    {
    }
}
