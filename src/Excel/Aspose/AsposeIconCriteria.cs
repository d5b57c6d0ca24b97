/*
 * Presents one Aspose ConditionalFormattingValue as an icon threshold. Its type goes through
 * AsposeConverters, and its IsGTE flag maps onto the Greater and GreaterEqual operators.
 */
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeIconCriteria : BaseWrapper<ConditionalFormattingValue>, IIconCriteria
  {
    public ConditionValueType Type
    {
      get
      {
        return AsposeConverters.ConditionValueType.ToGeneric(Data.Type);
      }

      set
      {
        Data.Type = AsposeConverters.ConditionValueType.ToSpecific(value);
      }
    }

    public FormatConditionOperator Operator
    {
      get
      {
        if (!Data.IsGTE)
        {
          return FormatConditionOperator.Greater;
        }

        return FormatConditionOperator.GreaterEqual;
      }

      set
      {
        // Only the two "greater" operators can be stored; any other operator throws
        // ArgumentOutOfRangeException.
        if (value != FormatConditionOperator.GreaterEqual && value != FormatConditionOperator.Greater)
        {
          throw new System.ArgumentOutOfRangeException();
        }

        Data.IsGTE = value == FormatConditionOperator.GreaterEqual;
      }
    }

    public double Value
    {
      get
      {
        // The stored object is unboxed straight to double, so a boxed int or a formula string
        // throws InvalidCastException.
        return (double)Data.Value;
      }

      set
      {
        Data.Value = value;
      }
    }

    internal AsposeIconCriteria(ConditionalFormattingValue data) : base(data)
    {
    }
  }
}
