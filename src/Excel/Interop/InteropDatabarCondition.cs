/*
 * Presents an Excel data bar rule through IDatabarFormatCondition, translating its bar colour
 * between OLE and System.Drawing form and exposing its range and priority.
 */
using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropDatabarCondition : BaseWrapper<Databar>, IDatabarFormatCondition
    {
        public IRange ReferTo { get { return new InteropRange(Data.AppliesTo); } }

        public Color Color
        {
            get
            {
                // Excel hands the colour back as a double holding an OLE 0x00BBGGRR value, so pure
                // red arrives as 255.
                return ColorTranslator.FromOle((int)(double)Data.BarColor.Color);
            }

            set { Data.BarColor.Color = (double)ColorTranslator.ToOle(value); }
        }

        internal InteropDatabarCondition(Databar data) : base(data)
        {
        }

        public void SetFirstPriority()
        {
            Data.SetFirstPriority();
        }

        public bool HasFirstPriority()
        {
            return Data.Priority == 1;
        }
    }
}
