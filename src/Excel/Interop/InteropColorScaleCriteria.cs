/*
 * Wraps one criterion of a colour scale. Its type is converted through InteropConverters, and its
 * colour moves between System.Drawing colours and the OLE value that Excel keeps as a double.
 */
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using ColorScaleCriterion = Microsoft.Office.Interop.Excel.ColorScaleCriterion;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropColorScaleCriteria : BaseWrapper<ColorScaleCriterion>, IColorScaleCriteria
    {
        public ConditionValueType Type
        {
            get { return InteropConverters.ConditionValueType.ToGeneric(Data.Type); }
            set { Data.Type = InteropConverters.ConditionValueType.ToSpecific(value); }
        }

        public double Value
        {
            get { return Data.Value; }
            set { Data.Value = value; }
        }

        public Color Color
        {
            get
            {
                // FormatColor.Color holds the OLE colour as a double, so it is cast to int for
                // ColorTranslator and cast back to double when written.
                return ColorTranslator.FromOle((int)Data.FormatColor.Color);
            }
            set
            {
                Data.FormatColor.Color = (double)ColorTranslator.ToOle(value);
            }
        }

        internal InteropColorScaleCriteria(ColorScaleCriterion data) : base(data) { }
    }
}
