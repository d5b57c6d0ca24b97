/*
 * Presents an icon-set conditional format together with the range it applies to. The icon set, the
 * display mode and the thresholds are read and written on the same FormatCondition. IconCriteria
 * wraps that condition again to give indexed access to the thresholds.
 */
using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  internal class AsposeIconSetCondition : BaseWrapper<FormatCondition>, IIconSetCondition
  {
    private readonly Range _range;

    public IRange ReferTo
    {
      get
      {
        return new AsposeRange(_range);
      }
    }

    public bool ShowIconOnly
    {
      get
      {
        // ShowIconOnly is the inverse of ShowValue: true hides the cell's value and leaves only
        // the icon.
        return !Data.IconSet.ShowValue;
      }
      set
      {
        Data.IconSet.ShowValue = !value;
      }
    }

    public IconSet IconSet
    {
      get
      {
        return AsposeConverters.IconSet.ToGeneric(Data.IconSet.Type);
      }
      set
      {
        Data.IconSet.Type = AsposeConverters.IconSet.ToSpecific(value);
      }
    }

    public IIconCriteriaCollection IconCriteria
    {
      get
      {
        return new AsposeIconCriteriaCollection(Data);
      }
    }

    internal AsposeIconSetCondition(FormatCondition data, Range range) : base(data)
    {
      _range = range;
    }

    public void SetFirstPriority()
    {
      // Priority 1 is the highest. Only this condition changes; no other condition is renumbered
      // here.
      Data.Priority = 1;
    }

    public bool HasFirstPriority()
    {
      return Data.Priority == 1;
    }
  }
}
