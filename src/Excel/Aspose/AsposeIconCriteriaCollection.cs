using Aspose.Cells;

namespace Board.Reporting.Excel.Aspose
{
  /// <summary>
  /// Indexes icon thresholds from 2 to 5; the library's list starts with the first icon's minimum,
  /// so index 2 is its second entry.
  /// </summary>
  internal class AsposeIconCriteriaCollection : BaseWrapper<FormatCondition>, IIconCriteriaCollection
  {
    public IIconCriteria this[int index]
    {
      get
      {
        if (index < 2 || index > 5)
        {
          throw new System.ArgumentOutOfRangeException();
        }

        // The upper bound depends on the icon set; a set with fewer thresholds throws from the
        // library for higher indexes.
        return new AsposeIconCriteria(Data.IconSet.Cfvos[index - 1]);
      }
    }

    internal AsposeIconCriteriaCollection(FormatCondition data) : base(data)
    {
    }
  }
}
