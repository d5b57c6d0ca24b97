/*
 * Plain font description used by report sources and header/footer placeholders: family, size,
 * style flags and foreground color.
 */
using System.Drawing;

namespace Board.Reporting.Report
{
    public class ReportFont
    {
        public string Family { get; set; }
        public float Size { get; set; }
        public bool Italic { get; set; }
        public bool Bold { get; set; }
        public Color Foreground { get; set; }
        public bool Underline { get; set; }
    }
}
