/*
 * Header and footer models for paper reports. Both share three placeholders, left, center and
 * right, and the header adds a Top offset while the footer adds a Bottom one.
 */
using System.Drawing;

namespace Board.Reporting.Report
{
    public class PaperReportHeader : PaperReportHeaderFooter
    {
        public double Top { get; set; }
    }

    public class PaperReportFooter : PaperReportHeaderFooter
    {
        public double Bottom { get; set; }
    }
    
    public abstract class PaperReportHeaderFooter
    {
        public PaperReportHeaderFooterPlaceholder Left { get; set; }
        public PaperReportHeaderFooterPlaceholder Center { get; set; }
        public PaperReportHeaderFooterPlaceholder Right { get; set; }

        /// <summary>
        /// Each placeholder gets its own ReportFont instance, Arial 12 in black, so restyling one
        /// slot does not change the others. Text and Background keep their type defaults until set.
        /// </summary>
        protected PaperReportHeaderFooter()
        {
            Left = new PaperReportHeaderFooterPlaceholder
            {
                Alignment = ReportTextAlignment.Left,
                Font = new ReportFont
                {
                    Family = "Arial",
                    Foreground = Color.Black,
                    Size = 12
                }
            };
            Center = new PaperReportHeaderFooterPlaceholder
            {
                Alignment = ReportTextAlignment.Center,
                Font = new ReportFont
                {
                    Family = "Arial",
                    Foreground = Color.Black,
                    Size = 12
                }
            };
            Right = new PaperReportHeaderFooterPlaceholder
            {
                Alignment = ReportTextAlignment.Right,
                Font = new ReportFont
                {
                    Family = "Arial",
                    Foreground = Color.Black,
                    Size = 12
                }
            };
        }
    }
}
