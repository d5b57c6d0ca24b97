// Stand-in for Aspose.Cells written from the calls in src/: page setup (on ClosedXML's) and the PDF save options.
using System.Collections.Generic;
using Aspose.Cells.Rendering;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum PaperSizeType { PaperLetter, PaperLegal, PaperA3, PaperA4, PaperA5 }

    public enum PageOrientationType { Portrait, Landscape }

    public enum PrintingPageType { Default }

    public enum PdfOptimizationType { Standard }

    /// <summary>
    /// The sheet's page setup, written through to ClosedXML's so it is saved with the workbook.
    /// Margins are in centimetres.
    /// </summary>
    public class PageSetup
    {
        private const double CmPerInch = 2.54;

        private static readonly Dictionary<PaperSizeType, XLPaperSize> Papers = new Dictionary<PaperSizeType, XLPaperSize>
        {
            { PaperSizeType.PaperLetter, XLPaperSize.LetterPaper },
            { PaperSizeType.PaperLegal, XLPaperSize.LegalPaper },
            { PaperSizeType.PaperA3, XLPaperSize.A3Paper },
            { PaperSizeType.PaperA4, XLPaperSize.A4Paper },
            { PaperSizeType.PaperA5, XLPaperSize.A5Paper },
        };

        internal IXLPageSetup Xl { get; }

        internal PageSetup(IXLPageSetup xl)
        {
            Xl = xl;
        }

        public double TopMargin { set { Xl.Margins.Top = value / CmPerInch; } }
        public double BottomMargin { set { Xl.Margins.Bottom = value / CmPerInch; } }
        public double LeftMargin { set { Xl.Margins.Left = value / CmPerInch; } }
        public double RightMargin { set { Xl.Margins.Right = value / CmPerInch; } }
        public double HeaderMargin { set { Xl.Margins.Header = value / CmPerInch; } }
        public double FooterMargin { set { Xl.Margins.Footer = value / CmPerInch; } }
        public bool CenterHorizontally { set { Xl.CenterHorizontally = value; } }
        public bool CenterVertically { set { Xl.CenterVertically = value; } }

        /// <summary>
        /// While true, the page is scaled by ClosedXML's Scale percentage and the FitToPages
        /// values are not used.
        /// </summary>
        public bool IsPercentScale { get; set; } = true;

        public int FitToPagesWide { set { Xl.PagesWide = value; } }
        public int FitToPagesTall { set { Xl.PagesTall = value; } }
        public PaperSizeType PaperSize { set { Xl.PaperSize = Papers[value]; } }
        public PageOrientationType Orientation { set { Xl.PageOrientation = value == PageOrientationType.Landscape ? XLPageOrientation.Landscape : XLPageOrientation.Portrait; } }

        /// <summary>
        /// Rows repeated at the top of each printed page, as "$1:$2".
        /// </summary>
        public string PrintTitleRows
        {
            set
            {
                var rows = Split(value);
                Xl.SetRowsToRepeatAtTop(int.Parse(rows[0]), int.Parse(rows[1]));
            }
        }

        /// <summary>
        /// Columns repeated at the left of each printed page, as "$A:$B".
        /// </summary>
        public string PrintTitleColumns
        {
            set
            {
                var columns = Split(value);
                Xl.SetColumnsToRepeatAtLeft(XLHelper.GetColumnNumberFromLetter(columns[0]), XLHelper.GetColumnNumberFromLetter(columns[1]));
            }
        }

        private static string[] Split(string range)
        {
            var parts = range.Replace("$", "").Split(':');
            return parts.Length == 2 ? parts : new[] { parts[0], parts[0] };
        }
    }

    public class PdfSaveOptions
    {
        public PrintingPageType PrintingPageType { set { } }
        public PdfCompressionCore PdfCompression { get; set; } = PdfCompressionCore.Flate;
        public PdfOptimizationType OptimizationType { set { } }
        public bool EmbedStandardWindowsFonts { set { } }

        /// <summary>
        /// The plain renderer draws no images, so there is nothing to resample.
        /// </summary>
        public void SetImageResample(int pixelsPerInch, int jpegQuality)
        {
        }
    }
}

namespace Aspose.Cells.Rendering
{
    public enum PdfCompressionCore { None, Flate }
}
