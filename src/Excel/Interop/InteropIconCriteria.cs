using Microsoft.Office.Interop.Excel;

namespace Board.Reporting.Excel.Interop
{
    /// <summary>
    /// Wraps one threshold of an icon set: its value type, comparison operator and value.
    /// </summary>
    internal class InteropIconCriteria : BaseWrapper<IconCriterion>, IIconCriteria
    {
        public ConditionValueType Type
        {
            get
            {
                XlConditionValueTypes cvType = Data.Type;
                return InteropConverters.ConditionValueType.ToGeneric(cvType);
            }
            set
            {
                XlConditionValueTypes cvType = InteropConverters.ConditionValueType.ToSpecific(value);
                Data.Type = cvType;
            }
        }

        public FormatConditionOperator Operator
        {
            get
            {
                // The COM property is a plain int, so it is cast to the enum before conversion and
                // cast back to int when set.
                var fco = (XlFormatConditionOperator)Data.Operator;
                return InteropConverters.FormatConditionOperator.ToGeneric(fco);
            }
            set
            {
                XlFormatConditionOperator fco = InteropConverters.FormatConditionOperator.ToSpecific(value);
                Data.Operator = (int)fco;
            }
        }

        public double Value
        {
            // Value is exposed as double, so formula or text thresholds are not representable
            // through this wrapper.
            get { return Data.Value; }
            set { Data.Value = value; }
        }

        internal InteropIconCriteria(IconCriterion data) : base(data)
        {
        }
    }
}
