using System.Drawing;
using Microsoft.Office.Interop.Excel;
using ColorScaleCriterion = Microsoft.Office.Interop.Excel.ColorScaleCriterion;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropColorScaleCriteria : BaseWrapper<ColorScaleCriterion>, IColorScaleCriteria
    {
        public ConditionValueType Type
        {
            get
            {
                var type = Data.Type;
                return InteropConverters.ConditionValueType.ToGeneric(type);
            }
            set
            {
                var type = InteropConverters.ConditionValueType.ToSpecific(value);
                Data.Type = type;
            }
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
                var color = Data.FormatColor;
                // The spreadsheet keeps colours as OLE values held in a double, so they are cast
                // to int before converting.
                return ColorTranslator.FromOle((int)color.Color);
            }
            set
            {
                var colorConvert = ColorTranslator.ToOle(value);
                // The colour is written to the criterion's existing FormatColor object.
                Data.FormatColor.Color = (double)colorConvert;
            }
        }

        internal InteropColorScaleCriteria(ColorScaleCriterion data) : base(data) { }
    }
}
