/*
 * Lets callers read and set an Excel font's colour, size, weight, slant and name, passing each
 * change straight to the wrapped Font.
 */
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using Font = Microsoft.Office.Interop.Excel.Font;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropFontStyle : BaseWrapper<Font>, IFontStyle
    {
        /// <summary>
        /// Colours travel as OLE doubles in BGR order, so setting Color.Blue writes 16711680.
        /// </summary>
        public Color Color { get { return ColorTranslator.FromOle((int)(double)Data.Color); } set { Data.Color = (double)ColorTranslator.ToOle(value); } }

        public double Size { get { return Data.Size; } set { Data.Size = value; } }

        public bool Bold { get { return Data.Bold; } set { Data.Bold = value; } }

        public bool Italic { get { return Data.Italic; } set { Data.Italic = value; } }

        public string Name { get { return Data.Name; } set { Data.Name = value; } }

        internal InteropFontStyle(Font data) : base(data)
        {
        }
    }
}
