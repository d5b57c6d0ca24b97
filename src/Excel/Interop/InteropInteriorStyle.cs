/*
 * Maps a cell interior's Color to System.Drawing.Color through OLE integers, which Excel stores as
 * a double. For example, Color.Red becomes 255.
 */
using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropInteriorStyle : BaseWrapper<Interior>, IStyle
    {
        public Color Color
        {
            get { return ColorTranslator.FromOle((int)(double)Data.Color); }
            set { Data.Color = (double)ColorTranslator.ToOle(value); }
        }

        internal InteropInteriorStyle(Interior data) : base(data)
        {
            
        }
    }
}
