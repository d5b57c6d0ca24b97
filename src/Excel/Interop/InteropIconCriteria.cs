/*
 * Exposes one icon-set criterion, translating its type and operator between the generic enums and
 * Excel's values on every get and set.
 */
using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    internal class InteropIconCriteria : BaseWrapper<IconCriterion>, IIconCriteria
    {
        public ConditionValueType Type
        {
            get { return InteropConverters.ConditionValueType.ToGeneric(Data.Type); }
            set { Data.Type = InteropConverters.ConditionValueType.ToSpecific(value); }
        }

        public FormatConditionOperator Operator
        {
            get
            {
                // Excel stores Operator as an int, so it is cast to XlFormatConditionOperator
                // before conversion and cast back to int when set.
                return InteropConverters.FormatConditionOperator.ToGeneric((XlFormatConditionOperator)Data.Operator);
            }
            set { Data.Operator = (int)InteropConverters.FormatConditionOperator.ToSpecific(value); }
        }

        public double Value
        {
            get { return Data.Value; }
            set { Data.Value = value; }
        }

        internal InteropIconCriteria(IconCriterion data) : base(data)
        {
        }
    }
}
