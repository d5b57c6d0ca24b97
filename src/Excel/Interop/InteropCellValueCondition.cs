/*
 * Exposes one Excel cell-value format condition through ICellValueCondition, reading the wrapped
 * FormatCondition on every access so each getter reflects the live workbook, while range, font and
 * interior return fresh wrappers each time.
 */
using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropCellValueCondition : BaseWrapper<FormatCondition>, ICellValueCondition
    {
        public IRange ReferTo { get { return new InteropRange(Data.AppliesTo); } }

        public string Formula
        {
            get
            {
                // A numeric operand is normalised: the leading '=' is dropped, the rest is parsed
                // with the current culture and rewritten invariantly, so "=10" becomes "10";
                // anything unparsable, such as a cell reference, is returned unchanged.
                string formula = Data.Formula1;
                double d;

                return double.TryParse(formula.TrimStart('='), out d)
                    ? d.ToString(CultureInfo.InvariantCulture)
                    : formula;
            }
        }

        public FormatConditionOperator Operator
        {
            get
            {
                return InteropConverters.FormatConditionOperator.ToGeneric((XlFormatConditionOperator)Data.Operator);
            }
        }

        public IFontStyle Font { get { return new InteropFontStyle(Data.Font); } }

        public IStyle Interior { get { return new InteropInteriorStyle(Data.Interior); } }

        internal InteropCellValueCondition(FormatCondition data) : base(data)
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
